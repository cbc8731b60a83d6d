/*
 * Backs a WPF claims summary screen by holding the ValidatePelneroClaim list and exposing counts
 * and currency totals by validation state, selection and attachments, each recomputed from the
 * list on every read. LoadClaims fetches a ClaimApiDto through FillClaimDtoController, and
 * FillClaimData rebuilds the list from it. SaveClaimChangesCommand posts the list and, on success,
 * reloads the same claims by ID. ShowJson sends a serialized snapshot to another controller.
 */
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using Rallato.Common.Claims;
using Rallato.Common.Mvvm;
using FeatuerFlipperHelper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace ClaimsApi.Business
{
    public class ValidateClaimsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty rather than null, so counts and totals can be read before any claims load.
        /// </summary>
        private List<ValidatePelneroClaim> validatePelneroClaims = new List<ValidatePelneroClaim>();

        private ClaimApiDto claimApiDto;

        private readonly CommandFactory commandFactory = new CommandFactory();

        private ICommand saveClaimChangesCommand;

        /// <summary>
        /// Raising PropertyChanged with an empty name tells WPF bindings that every property
        /// changed. This is how the computed totals refresh after the list is replaced.
        /// </summary>
        private string RefreshAllControls = String.Empty;

        public List<ValidatePelneroClaim> ValidatePelneroClaims
        {
            get => validatePelneroClaims;

            set
            {
                validatePelneroClaims = value;
                NotifyPropertyChanged(RefreshAllControls);
            }
        }

        public ValidateClaimsViewModel()
        {


        }

        private void NotifyPropertyChanged([CallerMemberName]string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #region number totals
        public event PropertyChangedEventHandler PropertyChanged;

        public string PreSubmissionSummaryDate { get; set; }
        
        public int NumTotalClaims => ValidatePelneroClaims.Count;

        /// <summary>
        /// Sums every claim's parsed amount and formats the total as currency for the current
        /// culture. For example, "$10.00" and "$5.50" give 15.50, shown as "$15.50" under en-US.
        /// </summary>
        public string TotalClaimAmount
        {
            get
            {
                decimal total = 0;
                foreach (var claim in ValidatePelneroClaims)
                {
                    total += ConvertAmountStringToDecimal(claim.ClaimAmount);
                }

                return $"{total:C}";
            }
        }

        /// <summary>
        /// Raises no change notification, so the selection count and total update on screen only
        /// after Notify_Check_Changed.
        /// </summary>
        public void SetAllClaimsToNotSend()
        {
            foreach (ValidatePelneroClaim claim in ValidatePelneroClaims)
            {
                claim.SubmitClaim = false;
            }
        }

        public int NumValidClaims => GetTotalClaimNumberByState(ValidationState.Valid);

        public string TotalValidClaimAmount => GetTotalClaimAmountByState(ValidationState.Valid);

        /// <summary>
        /// Drops the first character, such as a leading currency sign, before parsing, and a value
        /// that then fails to parse contributes 0. Example: "$1,234.50" becomes "1,234.50" and
        /// parses to 1234.50 under en-US.
        /// </summary>
        private decimal ConvertAmountStringToDecimal(string amount)
        {
            decimal total = 0;

            if (decimal.TryParse(amount.Substring(1), out decimal intClaimAmount))
            {
                total += intClaimAmount;
            }

            return total;
        }

        public int NumWarningClaims => GetTotalClaimNumberByState(ValidationState.Warning);

        public string TotalWarningClaimAmount => GetTotalClaimAmountByState(ValidationState.Warning);

        /// <summary>
        /// Counts claims whose TheValidationState equals the given state; the Valid, Warning and
        /// Rejected count properties all use it.
        /// </summary>
        private int GetTotalClaimNumberByState(ValidationState validationState)
        {
            var count = 0;

            foreach (var claim in ValidatePelneroClaims)
            {
                if (claim.TheValidationState == validationState)
                {
                    count += 1;
                }
            }

            return count;
        }

        /// <summary>
        /// Uses the same filter as the count helper but sums the parsed amounts and formats them as
        /// currency.
        /// </summary>
        private string GetTotalClaimAmountByState(ValidationState validationState)
        {
            decimal total = 0;
            foreach (var claim in ValidatePelneroClaims)
            {
                if (claim.TheValidationState == validationState)
                {
                    total += ConvertAmountStringToDecimal(claim.ClaimAmount);
                }
            }

            return $"{total:C}";
        }

        public int NumRejectedClaims => GetTotalClaimNumberByState(ValidationState.Rejected);

        public string TotalRejectedClaimAmount => GetTotalClaimAmountByState(ValidationState.Rejected);

        /// <summary>
        /// A claim counts only when it has at least one attachment. A null DTO or attachment list
        /// makes the comparison false, so those claims are skipped.
        /// </summary>
        public int NumClaimsWithAttachments
        {
            get
            {
                var count = 0;
                foreach(var claim in ValidatePelneroClaims)
                {
                    if(claim.PelneroClaimDto?.ClaimAttachments?.Count > 0)
                    {
                        count += 1;
                    }
                }

                return count;
            }

        }

        /// <summary>
        /// Serializes the current snapshot with indentation and without null properties, then hands
        /// the text to a controller built by ClaimsSubmissionDataController.Factory.
        /// </summary>
        public void ShowJson()
        {
            List<ValidatedClaim> validatedClaims = GetValidatedClaims();

            string claimsJson = JsonConvert.SerializeObject(validatedClaims, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Newtonsoft.Json.Formatting.Indented
            });

            var claimsSubmissionDataController = ClaimsSubmissionDataController.Factory.Make();

            claimsSubmissionDataController.Execute(claimsJson);

        }

        public string TotalClaimAmountWithAttachments
        {
            get
            {
                decimal total = 0;
                foreach (var claim in ValidatePelneroClaims)
                {
                    if (claim.PelneroClaimDto?.ClaimAttachments?.Count > 0)
                    {
                        total += ConvertAmountStringToDecimal(claim.ClaimAmount);
                    }
                }

                return $"{total:C}";
            }
        }

        public int NumSelectedClaims => ValidatePelneroClaims.Count(m => m.SubmitClaim);

        public string TotalSelectedClaimsAmount
        {
            get
            {
                var total = ValidatePelneroClaims.Where(x => x.SubmitClaim).Sum(m => ConvertAmountStringToDecimal(m.ClaimAmount));

                return $"{total:C}";
            }
        }

        /// <summary>
        /// Raises change notifications for only the two selection properties, for callers that
        /// change a claim's SubmitClaim flag.
        /// </summary>
        public void Notify_Check_Changed()
        {
            NotifyPropertyChanged("NumSelectedClaims");
            NotifyPropertyChanged("TotalSelectedClaimsAmount");
        }
        #endregion

        /// <summary>
        /// Builds one ValidatedClaim per claim in list order, copying the DTO, the send flag, the
        /// state and the text from BuildTotalRejectionText.
        /// </summary>
        public List<ValidatedClaim> GetValidatedClaims()
        {
            List<ValidatedClaim> validatedClaims = new List<ValidatedClaim>();

            foreach (ValidatePelneroClaim validatePelneroClaim in ValidatePelneroClaims)
            {
                validatedClaims.Add(new ValidatedClaim
                {
                    Claim = validatePelneroClaim.PelneroClaimDto,
                    SendClaim = validatePelneroClaim.SubmitClaim,
                    ValidationStatus = validatePelneroClaim.TheValidationState,
                    ValidationStatusNote = validatePelneroClaim.BuildTotalRejectionText()
                });
            }

            return validatedClaims;
        }

        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance bound
        /// to SaveClaims.
        /// </summary>
        public ICommand SaveClaimChangesCommand => saveClaimChangesCommand ??
        (saveClaimChangesCommand = commandFactory.Make(SaveClaims));

        public bool HasSelectedClaims => ValidatePelneroClaims.Any(m => m.SubmitClaim);

        public bool HasSelectedRejectedClaims => ValidatePelneroClaims.Any(m => m.SubmitClaim == true && m.TheValidationState == ValidationState.Rejected);

        /// <summary>
        /// Posts the current list. On success the same claims are loaded again by ID so the screen
        /// shows the saved data; on failure the list stays as it was.
        /// </summary>
        private void SaveClaims()
        {
            var postClaimsController = PostClaimsController.Factory.Make();

            bool submitSuccess = postClaimsController.ValidateAndSaveClaims(validatePelneroClaims);

            if (submitSuccess)
            {
                LoadClaims(GetClaimIds());
            }
        }

        /// <summary>
        /// Shows the wait cursor while loading and restores the previous cursor on both return
        /// paths. Returns false when the controller yields null or no claims; the displayed list is
        /// then left as it is, though claimApiDto is overwritten.
        /// </summary>
        public bool LoadClaims(List<IClaimAndAttachmentId> claimAndAttachmentIds)
        {
            var currentCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            var fillClaimDtoController = FillClaimDtoController.Factory.Make();
            claimApiDto = fillClaimDtoController.Execute(claimAndAttachmentIds);


            if (claimApiDto == null || claimApiDto.Claims.Count < 1)
            {
                System.Windows.Input.Mouse.OverrideCursor = currentCursor;
                return false;
            }

            FillClaimData();

            System.Windows.Input.Mouse.OverrideCursor = currentCursor;
            return true;
        }

        /// <summary>
        /// Reads claimApiDto, so it depends on an earlier successful LoadClaims. It replaces the
        /// list through the field rather than the setter, then raises one refresh-all notification
        /// itself.
        /// </summary>
        public void FillClaimData()
        {
            ValidatePelneroClaims.Clear();

            PreSubmissionSummaryDate = claimApiDto.SubmissionDate;

            var presenter = new ValidateClaimsPresenter();

            validatePelneroClaims = presenter.Present(claimApiDto);

            NotifyPropertyChanged(RefreshAllControls);

        }

        /// <summary>
        /// Rebuilds the lookup keys from each loaded claim's ID, attachment type and report name,
        /// in list order, for the reload after a save.
        /// </summary>
        private List<IClaimAndAttachmentId> GetClaimIds()
        {
            List<IClaimAndAttachmentId> claimIds = new List<IClaimAndAttachmentId>();

            foreach (ValidatePelneroClaim claim in validatePelneroClaims)
            {
                claimIds.Add(new ClaimAndAttachmentId(claim.PelneroClaimId, claim.ClaimAttachType, claim.ReportName, 0));
            }

            return claimIds;
        }

        public bool ListContainsRejectedClaims
        {
            get
            {
                return NumRejectedClaims > 0;
            }
        }

        public bool ClaimSubmissionDataViewEnabled => FeatureFlipperHelper.IsFeatureEnabled("EnableClaimSubmissionDataView");
    }
}
