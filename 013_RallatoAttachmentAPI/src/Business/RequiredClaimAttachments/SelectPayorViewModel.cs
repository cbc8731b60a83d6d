/*
 * Holds the payor chooser's state: the payors offered, the chosen payor and the dialog result. An
 * assigned payor that is not itself a default is swapped for the default entry with the same
 * PayorId, or else for the first entry with that id. Valid reports whether any payor is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.Common.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
        public class SelectPayorViewModel : BaseViewModel, ISelectPayorViewModel
        {
            #region Constructor
            public SelectPayorViewModel(IInvoker invoker, List<Payor> payorList) : base(invoker)
            {              
                PayorList = payorList;
            }
            #endregion

            #region Properties

            /// <summary>
            /// Starts as Cancel, so the result stays cancel unless something sets it.
            /// </summary>
            public DialogResult DialogResult { get; set; } = DialogResult.Cancel;

            private Payor selectedPayor;
            public Payor SelectedPayor 
            {
                get
                {
                    return selectedPayor;
                }
                set
                {
                    // The stored payor can differ from the assigned one, so later assignments are
                    // compared with what was stored. Example: with A (id 7, not default) and B (id
                    // 7, default) in the list, assigning A stores B.
                    if (value != selectedPayor)
                    {
                        // Find a valid selection (one marked default if the primary id is selected)
                        if (value?.IsDefault ?? false)
                        {
                            // Found a default payor;
                            selectedPayor = value;
                        }
                        else
                        {
                            // Find a default value for this payor id
                            var utmSelectionDefault = PayorList?.FirstOrDefault(p => (p.PayorId == value?.PayorId) && p.IsDefault);
                            if (utmSelectionDefault == null)
                            {
                                // No default found so we'll take the first primary id that we find
                                var utmSelection = PayorList?.Where(p => p.PayorId == value?.PayorId);
                                if (utmSelection?.Count() > 0)
                                {
                                    // Found an alternative
                                    utmSelectionDefault = utmSelection.FirstOrDefault();
                                }
                            }
                            // if we found anything then use it
                            if (utmSelectionDefault != null)
                            {
                                // If PayorList is null or no entry shares the id, the earlier
                                // selection stays, but both notifications below are still raised.
                                selectedPayor = utmSelectionDefault;
                            }
                        }
                        NotifyPropertyChanged("Valid");
                        NotifyPropertyChanged("SelectedPayor");
                    }
                }
            }

            public List<Payor> PayorList { get; private set; }
            
            public bool Valid {
                get { return SelectedPayor != null; }
            }
            #endregion
        }
    }
