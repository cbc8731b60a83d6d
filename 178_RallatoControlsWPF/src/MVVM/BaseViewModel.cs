/*
 * Provides a view model base that combines property change notification with rule-based validation
 * exposed through INotifyDataErrorInfo. Property setters call SetValue, which first runs
 * ValidateValue against the rules registered under that property name. ValidateValue records
 * failures in the error dictionary and recomputes HasErrors. Only then does SetValue store the
 * value and raise PropertyChanged if it differs. A change in HasErrors asks WPF to re-query
 * command availability, and nested view model changes reach an overridable hook.
 */
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.ValidationRules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.MVVM
{
    public class NestedViewModelsRegistry : Generic.NestedViewModelsRegistry<BaseViewModel>
    {
        public NestedViewModelsRegistry(BaseViewModel viewModel) : base(viewModel) { }
    }

    public class ViewModelPropertyChangedEventArgs : EventArgs
    {
        public ViewModelPropertyChangedEventArgs(object viewModel, string propertyName)
        {
            ViewModel = viewModel;
            PropertyName = propertyName;
        }

        public object ViewModel { get; }
        public string PropertyName { get; }
    }

    public abstract class BaseViewModel : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        public BaseViewModel()
        {
            _errors = new Dictionary<string, List<string>>();
            _validationRules = new Dictionary<string, List<ValidationRule>>();
            NestedViewModels = new NestedViewModelsRegistry(this);
            // Subscribes through WeakEventManager by event name, so the registry holds this
            // handler only weakly; the name must match the registry's event.
            WeakEventManager<NestedViewModelsRegistry, ViewModelPropertyChangedEventArgs>.AddHandler(NestedViewModels, nameof(NestedViewModels.NestedViewModelPropertyChanged), OnNestedViewModelPropertyChanged);
        }

        #region Internal members

        protected NestedViewModelsRegistry NestedViewModels { get; }

        protected Dictionary<string, List<string>> Errors
        {
            get { return _errors; }
        }

        protected Dictionary<string, List<ValidationRule>> ValidationRules
        {
            get { return _validationRules; }
        }
        /// <summary>
        /// Raises PropertyChanged and then OnHasErrorsChanged only when the value actually flips,
        /// not on every recomputation.
        /// </summary>
        public virtual bool HasErrors
        {
            get { return _hasErrors; }
            protected set
            {
                if (_hasErrors != value)
                {
                    _hasErrors = value;
                    OnPropertyChanged(nameof(HasErrors));
                    OnHasErrorsChanged(_hasErrors);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Matches keys ignoring case and merges every matching list, so a null or unknown name
        /// yields an empty sequence.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return Errors
                .Where(e => e.Key.Equals(propertyName, StringComparison.OrdinalIgnoreCase))
                .SelectMany(e => e.Value);
        }
        #endregion Internal members

        #region Private fields

        private readonly Dictionary<string, List<ValidationRule>> _validationRules;
        private readonly Dictionary<string, List<string>> _errors;
        private bool _hasErrors;

        #endregion Private fields

        #region Helper methods

        /// <summary>
        /// Raises <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///  Raises <see cref="ErrorsChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the changed property which is in error</param>
        protected virtual void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Requests re-evaluation of commands' ability to execute when <b>HasErrors</b> changes.
        /// </summary>
        /// <param name="hasErrors">Value describing if <b>HasErrors</b> property has changed, or not.</param>
        protected virtual void OnHasErrorsChanged(bool hasErrors)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Validation runs before the equality check, so errors refresh even when the same value is
        /// reassigned, and an invalid value is still stored; validation reports errors but never
        /// blocks the assignment.
        /// </summary>
        protected virtual void SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            ValidateValue(value, propertyName);

            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Returns true when no rules are registered for the name, otherwise true only if no
        /// messages remain. Example: one rule failing with "Required" leaves Errors[name] =
        /// ["Required"], returns false and sets HasErrors to true.
        /// </summary>
        protected virtual bool ValidateValue(object propertyValue, [CallerMemberName] string propertyName = null)
        {
            try
            {
                // Old messages are dropped and ErrorsChanged is raised first, so bound controls
                // clear stale errors even when every rule now passes.
                Errors.Remove(propertyName);
                OnErrorsChanged(propertyName);

                // Each failing result goes through AddError; an ErrorContent that is not a string
                // becomes a null message.
                if (ValidationRules.TryGetValue(propertyName, out List<ValidationRule> rules))
                {
                    rules
                        .Select(validationRule => validationRule.Validate(propertyValue, CultureInfo.CurrentCulture))
                        .Where(result => !result.IsValid)
                        .ForEach(invalidResult => AddError(propertyName, invalidResult.ErrorContent as string));

                    return GetErrors(propertyName).Cast<object>().Any() == false;
                }

                return true;
            }
            finally
            {
                // Runs on every exit, including when a rule throws, so HasErrors reflects whether
                // any property still has an entry.
                HasErrors = Errors.Any();
            }
        }

        /// <summary>
        /// Only DeactivatableValidationRule instances under an exactly matching key are switched;
        /// existing errors stay until the property is validated again.
        /// </summary>
        protected virtual void ToggleValidationRules(string propertyName, bool isEnabled)
        {
            ValidationRules.Where(r => r.Key == propertyName)
                .SelectMany(r => r.Value)
                .OfType<DeactivatableValidationRule>()
                .ForEach(r =>
                {
                    r.IsActive.Value = isEnabled;
                });
        }

        protected virtual void ReSetProperty(string propertyName)
        {
            var propertyInfo = GetType().GetProperty(propertyName);
            if (propertyInfo != null)
            {
                var type = propertyInfo.PropertyType;
                var currentValue = propertyInfo.GetValue(this);
                // Assigning the type's default first (0 for int, null for references) and then the
                // saved value makes a SetValue-based setter see a real change, so validation
                // reruns for the original value. Example: Count = 5 goes to 0, then back to 5.
                propertyInfo.SetValue(this,
                                      type.IsValueType
                                          ? Activator.CreateInstance(type)
                                          : null);
                propertyInfo.SetValue(this, currentValue);
            }
        }

        /// <summary>
        /// Empty hook for derived classes; viewModel is null when the sender does not implement
        /// INotifyPropertyChanged.
        /// </summary>
        protected virtual void OnNestedViewModelPropertyChanged(INotifyPropertyChanged viewModel, string propertyName)
        {
        }

        private void OnNestedViewModelPropertyChanged(object sender, ViewModelPropertyChangedEventArgs e)
        {
            OnNestedViewModelPropertyChanged(e.ViewModel as INotifyPropertyChanged, e.PropertyName);
        }

        #endregion Helper methods

        #region Private methods

        /// <summary>
        /// Creates the list on a property's first error; a repeated message is ignored without
        /// raising ErrorsChanged.
        /// </summary>
        private void AddError(string propertyName, string errorMessage)
        {
            if (!Errors.TryGetValue(propertyName, out List<string> errors))
            {
                errors = new List<string>();
                Errors[propertyName] = errors;
            }

            if (!errors.Contains(errorMessage))
            {
                // Index 0 puts the most recent message first in GetErrors.
                errors.Insert(0, errorMessage);
                OnErrorsChanged(propertyName);
            }
        }

        #endregion Private methods
    }
}
