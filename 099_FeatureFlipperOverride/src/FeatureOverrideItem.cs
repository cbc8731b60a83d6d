/*
 * Bindable row for one feature. Each setter stores its value and raises PropertyChanged, which a
 * containing BindingList turns into item-change events. The database constructor copies four
 * values straight into fields, so building an item raises no events and IsFilteredOut starts
 * false.
 */
using System.ComponentModel;
using Rallato.PORep.Misc;

namespace FeatureFlipperOverride
{
    public class FeatureOverrideItem : INotifyPropertyChanged
    {
        private string featureName;
        private bool isDefaultEnabled;
        private bool isOverrideEnabled;
        private bool isOverrideUsed;
        private bool isFilteredOut;

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public string FeatureName { get { return featureName; }
            set
            {
                featureName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FeatureName)));
            }
        }

        public bool IsDefaultEnabled
        {
            get { return isDefaultEnabled; }
            set
            {
                if (isDefaultEnabled == value)
                    return;
                isDefaultEnabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsDefaultEnabled)));
            }
        }

        public bool IsOverrideEnabled {
            get { return isOverrideEnabled; }
            set { 
                if (isOverrideEnabled == value)
                    return;
                isOverrideEnabled = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOverrideEnabled)));
            }
        }

        public bool IsOverrideUsed { get { return isOverrideUsed; }
            set {
                // Equal values return early, so repeated assignments raise no event and cause no
                // DAO call.
                if (isOverrideUsed == value)
                    return;
                isOverrideUsed = value;
                
                // HideOverride is derived from IsOverrideUsed, so a separate notification tells
                // bindings to re-read it.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOverrideUsed)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HideOverride)));
            }
        }

        /// <summary>
        /// Always the inverse of IsOverrideUsed; it has no field of its own.
        /// </summary>
        public bool HideOverride { get { return !IsOverrideUsed; } }

        public bool IsFilteredOut
        {
            get { return isFilteredOut; }
            set {
                if (isFilteredOut == value)
                    return;
                isFilteredOut = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsFilteredOut)));        
            }
        }

        public FeatureOverrideItem() { }

        public FeatureOverrideItem(FeatureFlipperOverrideItem poObject)
        {
            featureName = poObject.FeatureName;
            isDefaultEnabled = poObject.IsDefaultEnabled;
            isOverrideEnabled = poObject.IsOverrideEnabled;
            isOverrideUsed = poObject.IsOverrideUsed;
        }

        /// <summary>
        /// Null until a listener subscribes; the setters use ?. so items with no subscriber raise
        /// nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
