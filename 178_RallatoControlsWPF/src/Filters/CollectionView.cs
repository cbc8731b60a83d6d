/*
 * Filters a CollectionViewSource by combining several per-property filters under one shared search
 * text. Setting the CollectionView.Filter attached property on a CollectionViewSource attaches a
 * CollectionViewMultiFilter, which subscribes to the source's Filter event. Changing FilterText
 * refreshes the view, so every item is evaluated again. For each item, all strict filters must
 * accept it, and then at least one non-strict filter must accept it. BoolPropertyFilter and
 * TextPropertyFilter read a named public property of the item through reflection and get
 * PropertyName and IsStrict from PropertyFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Rallato.Controls.WPF.Filters
{
    /// <summary>
    /// Filters listed as XAML content of this element are added to Filters.
    /// </summary>
    [ContentProperty("Filters")]
    public class CollectionViewMultiFilter : DependencyObject
    {
        private CollectionViewSource _source;

        public CollectionViewMultiFilter()
        {
            Filters = new List<ICollectionViewFilter>();
        }

        /// <summary>
        /// OnFilter ignores any entry that is not an ICollectionViewFilter.
        /// </summary>
        public IList Filters { get; set; }

        public string FilterText
        {
            get { return (string)GetValue(FilterTextProperty); }
            set { SetValue(FilterTextProperty, value); }
        }

        private static void OnFilterTextValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var filter = d as CollectionViewMultiFilter;
            if (filter != null)
            {
                filter._source?.View?.Refresh();
            }
        }

        /// <summary>
        /// The changed callback does not run when a value equal to the current one is set, so this
        /// coerce callback refreshes the view in that case; setting the same text again still
        /// re-evaluates the items.
        /// </summary>
        private static object OnFilterTextValueCoerced(DependencyObject d, object baseValue)
        {
            var filter = d as CollectionViewMultiFilter;
            if (filter != null && Convert.ToString(baseValue) == filter.FilterText)
            {
                filter._source?.View?.Refresh();
            }
            return baseValue;
        }

        public static readonly DependencyProperty FilterTextProperty =
            DependencyProperty.Register("FilterText", typeof(string), typeof(CollectionViewMultiFilter), 
                new PropertyMetadata(string.Empty, OnFilterTextValueChanged, OnFilterTextValueCoerced));

        /// <summary>
        /// Detaches first, so re-attaching to the same source leaves a single subscription instead
        /// of two.
        /// </summary>
        public void Attach(CollectionViewSource source)
        {
            Detach();
            this._source = source;
            this._source.Filter += this.OnFilter;
        }

        public void Detach()
        {
            if (this._source == null)
                return;
            this._source.Filter -= this.OnFilter;
        }

        /// <summary>
        /// Example: one strict BoolPropertyFilter and two non-strict TextPropertyFilters. An item
        /// failing the bool filter is rejected at once; otherwise it is accepted when either text
        /// filter accepts it, and a blank FilterText makes both accept. With no non-strict filters,
        /// every item falls through and is rejected.
        /// </summary>
        private void OnFilter(object sender, FilterEventArgs e)
        {
            var mandatoryFilter = Filters.OfType<ICollectionViewFilter>().Where(f => f.IsStrict);
            var optionalFilter = Filters.OfType<ICollectionViewFilter>().Where(f => !f.IsStrict);

            foreach (var filter in mandatoryFilter)
            {
                if (!filter.IsAccepted(e.Item, FilterText))
                {
                    e.Accepted = false;
                    return;
                }
            }

            foreach (var filter in optionalFilter)
            {
                if (filter.IsAccepted(e.Item, FilterText))
                {
                    e.Accepted = true;
                    return;
                }
            }

            e.Accepted = false;
        }
    }

    /// <summary>
    /// Attached property that links a CollectionViewMultiFilter to the CollectionViewSource it is
    /// set on.
    /// </summary>
    public static class CollectionView
    {
        public static CollectionViewMultiFilter GetFilter(DependencyObject obj)
        {
            return (CollectionViewMultiFilter)obj.GetValue(FilterProperty);
        }

        public static void SetFilter(DependencyObject obj, CollectionViewMultiFilter value)
        {
            obj.SetValue(FilterProperty, value);
        }

        /// <summary>
        /// Handles only CollectionViewSource targets: it detaches the old filter, then attaches the
        /// filter now stored on the source.
        /// </summary>
        private static void OnFilterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = d as CollectionViewSource;
            if (source != null)
            {
                (e.OldValue as CollectionViewMultiFilter)?.Detach();
                var filter = GetFilter(source);
                if (filter == null)
                {
                    filter = e.NewValue as CollectionViewMultiFilter;
                    SetFilter(source, filter);
                }
                filter?.Attach(source);
            }
        }

        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.RegisterAttached("Filter", typeof(CollectionViewMultiFilter), typeof(CollectionViewMultiFilter), 
                new PropertyMetadata(null, OnFilterPropertyChanged));
    }

    public class BoolPropertyFilter : PropertyFilter, ICollectionViewFilter
    {
        /// <summary>
        /// Strict by default, so a mismatch rejects the item whatever the non-strict filters
        /// return.
        /// </summary>
        public BoolPropertyFilter()
        {
            IsStrict = true;
        }

        public bool AcceptValue
        {
            get { return (bool)GetValue(AcceptValueProperty); }
            set { SetValue(AcceptValueProperty, value); }
        }

        public bool FilterValue
        {
            get { return (bool)GetValue(FilterValueProperty); }
            set { SetValue(FilterValueProperty, value); }
        }

        public static readonly DependencyProperty FilterValueProperty =
            DependencyProperty.Register("FilterValue", typeof(bool), typeof(BoolPropertyFilter), new PropertyMetadata(false));

        public static readonly DependencyProperty AcceptValueProperty =
            DependencyProperty.Register("AcceptValue", typeof(bool), typeof(BoolPropertyFilter), new PropertyMetadata(false));

        /// <summary>
        /// Accepts when the property's boolean value equals AcceptValue or FilterValue. For
        /// example, AcceptValue true with FilterValue false accepts both values, while both false
        /// accepts only false. A blank PropertyName, or a property the item's type lacks, accepts
        /// the item; a null value converts to false.
        /// </summary>
        public override bool IsAccepted(object item, string filterText)
        {
            if (!string.IsNullOrWhiteSpace(PropertyName))
            {
                var type = item.GetType();
                var property = type.GetProperty(PropertyName);

                if (property != null)
                {
                    var value = Convert.ToBoolean(property.GetValue(item));
                    return value == AcceptValue || value == FilterValue;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Shared base holding the property name to read and the strict flag; it does not itself
    /// implement ICollectionViewFilter.
    /// </summary>
    public abstract class PropertyFilter : DependencyObject
    {
        public static readonly DependencyProperty IsStrictProperty =
            DependencyProperty.Register("IsStrict", typeof(bool), typeof(PropertyFilter), new PropertyMetadata(false));

        public static readonly DependencyProperty PropertyNameProperty =
            DependencyProperty.Register("PropertyName", typeof(string), typeof(PropertyFilter), new PropertyMetadata(string.Empty));

        public string PropertyName
        {
            get { return (string) GetValue(PropertyNameProperty); }
            set { SetValue(PropertyNameProperty, value); }
        }

        public bool IsStrict
        {
            get { return (bool)GetValue(IsStrictProperty); }
            set { SetValue(IsStrictProperty, value); }
        }

        public abstract bool IsAccepted(object item, string filterText);
    }

    public class TextPropertyFilter : PropertyFilter, ICollectionViewFilter
    {
        /// <summary>
        /// Does a case-insensitive substring match of the property's string form against
        /// filterText, so "ab" accepts "CAB". A blank filterText, a blank PropertyName or a missing
        /// property accepts the item, so an empty search shows everything.
        /// </summary>
        public override bool IsAccepted(object item, string filterText)
        {
            if (!string.IsNullOrWhiteSpace(filterText) && !string.IsNullOrWhiteSpace(PropertyName))
            {
                var type = item.GetType();
                var property = type.GetProperty(PropertyName);

                if (property != null)
                    return Convert.ToString(property.GetValue(item)).IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            return true;
        }
    }
}
