/*
 * Options panel for the report: the amount limit and its on/off switch, exclusion of partially
 * paid claims and secondary insurance, and inclusion of charts, each marked as a theme property.
 * It also exposes a plan-type selector. The limit is kept as an object, because the bound value
 * can arrive as a decimal or as raw text. The setter truncates decimals to cents and parses text
 * in the current culture; empty text is stored as is, and other unparseable text is ignored.
 * Switching the limit on or off enables or disables its currency rules. When the theme is built,
 * the stored value is parsed back into a decimal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using Rallato.Common.Helpers;
using Report.Common.Properties;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;

namespace Report.InsurancePaymentSummary.ViewModels
{
    public class InsurancePaymentSummaryOptionsViewModel : SettingsSelectionBaseViewModel
    {
        private bool _isInsuranceAmountLimitSet;
        private object _insuranceAmountLimit;
        private bool _isPartiallyPaidClaimsExcluded;
        private bool _isSecondaryInsuranceExcluded;
        private bool _isChartsIncluded;

        private SelectInsurancePlanTypeViewModel _selectInsurancePlanTypeData;

        public InsurancePaymentSummaryOptionsViewModel(IFilterThemeService themeService,
            SelectInsurancePlanTypeViewModel selectInsurancePlanTypeData) : base(themeService)
        {
            SelectInsurancePlanTypeData = selectInsurancePlanTypeData;

            // The rules are registered before ApplyTheme. If applying the theme sets
            // IsInsuranceAmountLimitSet, the toggle then finds rules for the limit. Together they
            // reject malformed text, negative amounts and amounts above 99999.
            ValidationRules.Add(nameof(InsuranceAmountLimit), new List<ValidationRule>
            {
                new CurrencyIncorrectValidationRule(),
                new CurrencyNegativeValidationRule(),
                new CurrencyMaxValueValidationRule
                {
                    MaxValue = 99999
                }
            });

            ApplyTheme();
        }

        [ThemeProperty]
        public object InsuranceAmountLimit
        {
            get => _insuranceAmountLimit;
            set
            {
                // A boxed decimal takes this branch. Null is neither a decimal nor a string, so it
                // falls through both branches and the stored value stays unchanged.
                var localVal = value as decimal?;
                if(localVal.HasValue)
                {
                    // Truncation moves toward zero without rounding. For example, 12.349 becomes
                    // 1234.9, then 1234, then 12.34, and -1.239 becomes -1.23.
                    var truncateAmt = Math.Truncate(100 * localVal.Value) / 100;
                    SetValue(ref _insuranceAmountLimit, truncateAmt);
                } 
                else if(value is string)
                {
                    var text = (string)value;
                    // Only one leading group separator is removed. With "," as the separator,
                    // ",500" becomes "500".
                    if(!string.IsNullOrEmpty(text) && text.StartsWith(CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator))
                    {
                        text = text.Remove(0, 1);
                    }
                    if(!Decimal.TryParse(text, out decimal localDecimalVal))
                    {
                        // Unparseable text is stored only when it is empty, which lets the field
                        // be cleared. Text such as "abc" is dropped, and the previous value is
                        // kept.
                        if(string.IsNullOrEmpty((string)value))
                        {
                            SetValue(ref _insuranceAmountLimit, value);
                        }
                    }
                    else
                    {
                        // Re-entering the setter sends the parsed number through the decimal
                        // branch, so typed text is truncated to cents as well.
                        InsuranceAmountLimit = localDecimalVal;
                    }
                }
            }
        }

        [ThemeProperty]
        public bool IsInsuranceAmountLimitSet
        {
            get => _isInsuranceAmountLimitSet;
            set
            {
                SetValue(ref _isInsuranceAmountLimitSet, value);
                // Rules for the limit apply only while it is switched on, and ReSetProperty then
                // refreshes the limit so its validation state follows.
                ToggleValidationRules(nameof(InsuranceAmountLimit), value);
                ReSetProperty(nameof(InsuranceAmountLimit));
            }
        }

        [ThemeProperty]
        public bool IsPartiallyPaidClaimsExcluded
        {
            get => _isPartiallyPaidClaimsExcluded;
            set => SetValue(ref _isPartiallyPaidClaimsExcluded, value);
        }

        [ThemeProperty]
        public bool IsSecondaryInsuranceExcluded
        {
            get => _isSecondaryInsuranceExcluded;
            set => SetValue(ref _isSecondaryInsuranceExcluded, value);
        }

        [ThemeProperty]
        public bool IsChartsIncluded
        {
            get => _isChartsIncluded;
            set => SetValue(ref _isChartsIncluded, value);
        }

        public SelectInsurancePlanTypeViewModel SelectInsurancePlanTypeData
        {
            get => _selectInsurancePlanTypeData;
            private set => SetValue(ref _selectInsurancePlanTypeData, value);
        }

        protected override void OnBuildTheme(BuildThemeEventArgs e)
        {
            base.OnBuildTheme(e);

            // When the limit is switched off, this override writes nothing, and whatever the base
            // build put on the theme is left as it is.
            if (IsInsuranceAmountLimitSet)
            {
                // ToString and TryParse both use the current culture, so a stored decimal parses
                // back to the same amount. A cleared or unparseable value gives numericResult 0,
                // so an empty box saves a limit of 0.
                decimal.TryParse(InsuranceAmountLimit?.ToString(), out var numericResult);

                ReflectionPropertiesHelper.TrySetProperty(e.Theme, nameof(InsuranceAmountLimit), numericResult);
            }
        }
    }
}
