/*
 * Keeps weak references to child view models of a host view model and relays their PropertyChanged
 * notifications as a single NestedViewModelPropertyChanged event. The host's PropertyChanged is
 * observed through WeakEventManager. When a changed property holds a TViewModel whose runtime type
 * name ends with the configured pattern, that value is added. Adding to or removing from the
 * internal ObservableCollection raises CollectionChanged, which attaches or detaches a weak
 * handler on the child. Enumeration resolves each weak reference again and skips those whose
 * target has been collected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Rallato.Controls.WPF.MVVM.Generic;

public class NestedViewModelsRegistry<TViewModel> :
    ICollection<TViewModel>
    where TViewModel : class, INotifyPropertyChanged
{
    /// <summary>
    /// The type name suffix is compared case-sensitively with the invariant culture:
    /// "AddressViewModel" matches the default, "AddressVm" does not.
    /// </summary>
    public string ViewModelTypeNameEndingPattern { get; set; } =
        "ViewModel";

    /// <summary>
    /// All subscriptions go through WeakEventManager, so the host's event does not hold the
    /// registry strongly.
    /// </summary>
    public NestedViewModelsRegistry(
        INotifyPropertyChanged hostViewModel)
    {
        // CollectionChanged is wired before the host subscription, so the first automatic Add
        // already attaches the child handler.
        _registry = new ObservableCollection<
            WeakReference<TViewModel>> ();

        _registry.CollectionChanged +=
            OnNestedViewModelsRegistryChanged;

        _hostViewModel = hostViewModel;
        _hostViewModelType = hostViewModel.GetType ();

        WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.
            AddHandler (
                hostViewModel,
                nameof (INotifyPropertyChanged.PropertyChanged),
                OnHostViewModelPropertyChanged);
    }

    public event EventHandler<ViewModelPropertyChangedEventArgs>
        NestedViewModelPropertyChanged;

    #region Public Registry Implementation

    public int Count => _registry.Count;

    public bool IsReadOnly => false;

    /// <summary>
    /// Each call resolves the targets again and filters out collected ones. Count, by contrast,
    /// includes references whose targets are already gone.
    /// </summary>
    public IEnumerator<TViewModel> GetEnumerator () =>
        _registry.Select (i =>
            {
                return i.TryGetTarget (out var viewModel)
                    ? viewModel
                    : default;
            })
            .Where (item => item != null)
            .GetEnumerator ();

    IEnumerator IEnumerable.GetEnumerator () =>
        GetEnumerator ();

    public void Add (TViewModel item)
    {
        // Duplicates are detected with Equals against live targets only; a duplicate is written to
        // the console and not added.
        if (_registry.FirstOrDefault (i
            => i.TryGetTarget (out var viewModel) &&
               viewModel.Equals (item)) != null)
        {
            Console.WriteLine (
                $"{item} ViewModel is already registered.");
        }
        else
        {
            // Adding raises CollectionChanged, and OnNestedViewModelsRegistryChanged then
            // subscribes to the new child.
            _registry.Add (new (item));
        }
    }

    public void Clear ()
    {
        // ObservableCollection.Clear raises a Reset event with no OldItems, so handlers on live
        // children are detached here before clearing.
        foreach (var viewModel in this)
        {
            WeakEventManager<
                    INotifyPropertyChanged,
                    PropertyChangedEventArgs>
                .RemoveHandler (
                    viewModel,
                    nameof (
                        INotifyPropertyChanged.PropertyChanged),
                    OnNestedViewModelPropertyChanged);
        }

        _registry.Clear ();
    }

    /// <summary>
    /// Uses the live enumeration, so a collected view model is never reported as contained.
    /// </summary>
    public bool Contains (TViewModel item) =>
        this.Any (vm => vm.Equals (item));

    public void CopyTo (TViewModel[] array, int arrayIndex) =>
        _registry.Select (l =>
            {
                l.TryGetTarget (out var viewModel);
                return viewModel;
            })
            .ToList ()
            .CopyTo (array, arrayIndex);

    public bool Remove (TViewModel item)
    {
        // Removes the first live reference equal to the item; the resulting CollectionChanged
        // carries it in OldItems, which detaches its handler.
        if (_registry.FirstOrDefault (i
                => i.TryGetTarget (out var viewModel) &&
                   viewModel.Equals (item))
            is { } viewModelToRemove)
        {
            _registry.Remove (viewModelToRemove);
        }
        else
        {
            Console.Write (
                $"{item}ViewModel is not registered.");
        }

        return true;
    }
    #endregion

    #region Cleanup Nested View Models

    /// <summary>
    /// Runs reflection on every host change. The property must be a public instance property of the
    /// host's runtime type, and a null or non-TViewModel value is ignored. Example: the host raises
    /// "Child" while Child holds a DetailsViewModel, so it is added, and later raises are logged as
    /// duplicates.
    /// </summary>
    void OnHostViewModelPropertyChanged (
        object? sender,
        PropertyChangedEventArgs e)
    {
        // Reflection calling every time on PropertyChanged
        if (e.PropertyName is { } propertyName &&
            _hostViewModelType.GetProperty (propertyName)
                ?.GetValue (_hostViewModel)
            is TViewModel viewModel &&
            viewModel.GetType ()
                .Name
                .EndsWith (ViewModelTypeNameEndingPattern,
                    StringComparison.InvariantCulture))
        {
            Add (viewModel);
        }
    }

    /// <summary>
    /// New entries get the relay handler and old entries lose it; references whose target is
    /// already collected are skipped on both sides.
    /// </summary>
    void OnNestedViewModelsRegistryChanged (
        object? sender,
        NotifyCollectionChangedEventArgs e)
    {
        // ReSharper disable once PossibleMultipleEnumeration
        foreach (var item in
            e.NewItems?.OfType<WeakReference<TViewModel>> () ??
            System.Array.Empty<WeakReference<TViewModel>> ())
        {
            if (item.TryGetTarget (out var viewModel))
            {
                WeakEventManager<
                        INotifyPropertyChanged,
                        PropertyChangedEventArgs>
                    .AddHandler (
                        viewModel,
                        nameof (
                            INotifyPropertyChanged
                                .PropertyChanged),
                        OnNestedViewModelPropertyChanged);
            }
        }

        foreach (var item in
            e.OldItems?.OfType<WeakReference<TViewModel>> () ??
            System.Array.Empty<WeakReference<TViewModel>> ())
        {
            if (item.TryGetTarget (out var viewModel))
            {
                WeakEventManager<
                        INotifyPropertyChanged,
                        PropertyChangedEventArgs>
                    .RemoveHandler (
                        viewModel,
                        nameof (
                            INotifyPropertyChanged
                                .PropertyChanged),
                        OnNestedViewModelPropertyChanged);
            }
        }
    }
    #endregion

    /// <summary>
    /// Wraps the sender, cast to TViewModel, together with the property name, and raises the event
    /// with the registry as sender.
    /// </summary>
    void OnNestedViewModelPropertyChanged (
        object sender,
        PropertyChangedEventArgs e) =>
        NestedViewModelPropertyChanged?.Invoke (
            this,
            new (sender as TViewModel, e.PropertyName));

    readonly ObservableCollection<
        WeakReference<TViewModel>> _registry;
    readonly INotifyPropertyChanged _hostViewModel;
    readonly Type _hostViewModelType;
}
