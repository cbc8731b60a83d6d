/*
 * Chooses and shows one summary message after claims and their attachments are sent.
 * DisplayResponseMessage sorts the claims response and the attachment responses into one of six
 * outcomes. It then builds a response DTO with user-facing text and tab-indented error lines
 * through the Build helpers, and hands it to a new presenter that shows it on the injected view as
 * success or error. BuildErrorMessage is the shared mapping from a response code to message and
 * action text, for claims and attachments alike.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto;
using Brivino.Logging;
using System.Collections.Generic;
using System.Linq;

namespace ClaimsApi.Business
{
    public class DisplaySubmitClaimResultShortUseCase : IDisplaySubmitClaimResultUseCase
    {
        private readonly IDisplaySubmitClaimsResponseShortView view;
        private ILog log = Logging.MakeLogger<DisplaySubmitClaimResultShortUseCase>();

        public DisplaySubmitClaimResultShortUseCase(IDisplaySubmitClaimsResponseShortView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Branches are checked in order and the first match wins. Example: claims Success with
        /// attachments [Success, ServerError] fails the first two tests and the all-success test,
        /// and lands on the claims-success-but-attachment-errors message.
        /// </summary>
        public void DisplayResponseMessage(SubmitClaimsResponseDto claimsResponse, List<SubmitClaimsResponseDto> attachmentResponses)
        {
            if (OnlyClaimsSent(attachmentResponses))
            {
                if (claimsResponse.Response == SubmitClaimsResponses.Success)
                {
                    ShowSuccess(BuildClaimsSuccessMessage());
                }
                else
                {
                    ShowError(BuildClaimsErrorResponse(claimsResponse));
                }
            }
            else if (OnlyAttachmentsSent(claimsResponse, attachmentResponses))
            {
                // Reached only when the claims response was Canceled or NothingToSend and at least
                // one attachment response exists.
                if (AllAttachmentsSentSuccessfully(attachmentResponses))
                {
                    ShowSuccess(BuildAttachmentSuccessMessage());
                }
                else
                {
                    ShowError(BuildAttachmentsErrorResponse(attachmentResponses));
                }
            }
            else if (claimsResponse.Response == SubmitClaimsResponses.Success && AllAttachmentsSentSuccessfully(attachmentResponses))
            {
                // From here on attachmentResponses is non-null and non-empty, because the first
                // branch took every null or empty list.
                ShowSuccess(BuildClaimAndAttachmentSuccessMessage());
            }
            else if (claimsResponse.Response == SubmitClaimsResponses.Success)
            {
                ShowError(BuildClaimSuccessButAttachmentsHaveErrors(attachmentResponses));
            }
            else if (AllAttachmentsSentSuccessfully(attachmentResponses))
            {
                // Here the claims response is neither Success, Canceled nor NothingToSend, since
                // those cases were taken above, so it is treated as a failure code.
                ShowError(BuildAttachmentsSentSuccessfullyClaimsHaveErrors(claimsResponse));
            }
            else
            {
                // Both sides failed: the claim lines come first, then one block for each failed
                // attachment.
                ShowError(BuildClaimAndAttachmentErrorResponse(claimsResponse, attachmentResponses));
            }
        }

        /// <summary>
        /// A null list and an empty list both count as no attachments sent.
        /// </summary>
        private static bool OnlyClaimsSent(List<SubmitClaimsResponseDto> attachmentResponses)
        {
            return (attachmentResponses == null || attachmentResponses.Count == 0);
        }

        /// <summary>
        /// Success messages carry their text only in Action and leave Message unset.
        /// </summary>
        private SubmitClaimsResponseDto BuildClaimsSuccessMessage()
        {
            return new SubmitClaimsResponseDto
            {
                Action = "Claims Successfully Sent Electronically"
            };
        }

        private SubmitClaimsResponseDto BuildClaimsErrorResponse(SubmitClaimsResponseDto claimsResponse)
        {
            return BuildErrorMessage(claimsResponse, "claims");
        }

        /// <summary>
        /// Maps the response code to fixed message and action text, with messageType ("claims" or
        /// "attachment") spliced into the generic cases. Only DataErrors copies the incoming
        /// Errors; Unknown and any code without a case, Success included, fall to the default
        /// try-again text.
        /// </summary>
        private static SubmitClaimsResponseDto BuildErrorMessage(SubmitClaimsResponseDto claimsResponse, string messageType)
        {
            switch (claimsResponse.Response)
            {
                case SubmitClaimsResponses.ServerError:
                    return new SubmitClaimsResponseDto
                    {
                        Message = "There was a problem sending " + messageType + " electronically.",
                        Action = " This may be automatically resolved. Please try again. If the problem occurs again please contact support."
                    };

                case SubmitClaimsResponses.SetupError:
                    return new SubmitClaimsResponseDto
                    {
                        Message = "eClaims is not set up for your network.",
                        Action = "Please set up your username and password in Office Manager-Maintenance-Practice Set Up-Electronic Claims Set Up."
                    };

                case SubmitClaimsResponses.InvalidCredentials:
                    return new SubmitClaimsResponseDto
                    {
                        Message = "The eClaims account has an invalid username or password.",
                        Action = "Please update the password and re-send the claims."
                    };

                case SubmitClaimsResponses.AccountError:
                    return new SubmitClaimsResponseDto
                    {
                        Message = "eClaims is not set up for your network.",
                        Action = "Please contact Pelnero to help set it up."
                    };

                case SubmitClaimsResponses.MissingInformation:
                    return new SubmitClaimsResponseDto
                    {
                        Message = messageType + " are missing required information.",
                        Action = "Please check " + messageType + " information and retry sending."
                    };

                case SubmitClaimsResponses.DataErrors:
                    return new SubmitClaimsResponseDto
                    {
                        Message = "An Error occurred when sending " + messageType + ".",
                        Action = "Please try deleting, re-creating the claim. If the problem occurs again, please contact support",
                        Errors = claimsResponse.Errors
                    };

                case SubmitClaimsResponses.Unknown:
                default:
                    return new SubmitClaimsResponseDto
                    {
                        Message = "An Error occurred when sending " + messageType + ".",
                        Action = "Please try again."
                    };
            }
        }

        /// <summary>
        /// True only for a Canceled or NothingToSend claims response paired with a non-null,
        /// non-empty attachment list.
        /// </summary>
        private static bool OnlyAttachmentsSent(SubmitClaimsResponseDto claimsResponse, List<SubmitClaimsResponseDto> attachmentResponses)
        {
            if (claimsResponse.Response == SubmitClaimsResponses.Canceled || claimsResponse.Response == SubmitClaimsResponses.NothingToSend)
            {
                if (attachmentResponses != null)
                {
                    return (attachmentResponses.Count > 0);
                }
            }
            return false;
        }

        private static bool AllAttachmentsSentSuccessfully(List<SubmitClaimsResponseDto> attachmentResponses)
        {
            // Enumerable.All is true for an empty list, but callers reach here only with at least
            // one response.
            return attachmentResponses.All(x => x.Response == SubmitClaimsResponses.Success);
        }

        private static SubmitClaimsResponseDto BuildAttachmentSuccessMessage()
        {
            return new SubmitClaimsResponseDto
            {
                Action = "All Attachments Successfully Sent Electronically"
            };
        }

        private SubmitClaimsResponseDto BuildAttachmentsErrorResponse(List<SubmitClaimsResponseDto> attachmentResponses)
        {
            // Called only when not every attachment succeeded, so this is true when at least one
            // did. The attachment lines are listed only in that mixed case; a total failure gets
            // the bare message.
            if (SomeAttachmentsSentSuccessfully(attachmentResponses))
            {
                return new SubmitClaimsResponseDto
                {
                    Message = "Some attachments were not sent.",
                    Errors = BuildErrorsListFromAttachments(attachmentResponses)
                };
            }
            else
            {
                return new SubmitClaimsResponseDto
                {
                    Message = "Unable to send all or some of the attachments"
                };
            }
        }

        /// <summary>
        /// True only for a mix: at least one Success and at least one other code.
        /// </summary>
        private bool SomeAttachmentsSentSuccessfully(List<SubmitClaimsResponseDto> attachmentResponses)
        {
            if (!AllAttachmentsSentSuccessfully(attachmentResponses))
            {
                return attachmentResponses.Exists(x => x.Response == SubmitClaimsResponses.Success);
            }
            return false;
        }

        /// <summary>
        /// Builds indented lines for each failed attachment and skips successes. Example: one
        /// ServerError attachment gives two entries, the message and the tab-prefixed action; a
        /// DataErrors attachment also adds each of its own errors, tab-prefixed.
        /// </summary>
        private static List<string> BuildErrorsListFromAttachments(List<SubmitClaimsResponseDto> attachmentResponses)
        {
            var list = new List<string>();
            foreach (var attachment in attachmentResponses)
            {
                if (attachment.Response != SubmitClaimsResponses.Success)
                {
                    var dto = BuildErrorMessage(attachment, "attachment");
                    list.Add(dto.Message);
                    if (!string.IsNullOrEmpty(dto.Action))
                    {
                        list.Add("\t" + dto.Action);
                    }

                    // dto.Errors is set only in the DataErrors case, where it comes from
                    // attachment.Errors, so the loop reads those same errors.
                    if (dto.Errors != null && dto.Errors.Count > 0)
                    {
                        foreach (var error in attachment.Errors)
                        {
                            list.Add("\t" + error);
                        }
                    }
                }
            }
            return list;
        }

        private SubmitClaimsResponseDto BuildClaimAndAttachmentSuccessMessage()
        {
            return new SubmitClaimsResponseDto
            {
                Action = "Claims and Attachments Successfully Sent Electronically"
            };
        }

        /// <summary>
        /// Used when the claims succeeded but not every attachment did; the list holds only the
        /// failed attachments.
        /// </summary>
        private SubmitClaimsResponseDto BuildClaimSuccessButAttachmentsHaveErrors(List<SubmitClaimsResponseDto> attachmentResponses)
        {
            return new SubmitClaimsResponseDto
            {
                Message = "The claims successfully sent electronically but some attachments had errors",
                Errors = BuildErrorsListFromAttachments(attachmentResponses)
            };
        }

        private SubmitClaimsResponseDto BuildAttachmentsSentSuccessfullyClaimsHaveErrors(SubmitClaimsResponseDto claimsResponse)
        {
            return new SubmitClaimsResponseDto
            {
                Message = "The attachments successfully sent electronically but claims had errors.",
                Errors = BuildErrorListFromClaim(claimsResponse)
            };
        }

        /// <summary>
        /// Puts the claims message and action, each tab-prefixed, at the front of the error list
        /// from BuildErrorMessage, ahead of any errors the response carried.
        /// </summary>
        private static List<string> BuildErrorListFromClaim(SubmitClaimsResponseDto claimsResponse)
        {
            var dto = BuildErrorMessage(claimsResponse, "claims");
            dto.Errors.Insert(0, "\t" + dto.Message);
            dto.Errors.Insert(1, "\t" + dto.Action);
            return dto.Errors;
        }

        private SubmitClaimsResponseDto BuildClaimAndAttachmentErrorResponse(SubmitClaimsResponseDto claimsResponse, List<SubmitClaimsResponseDto> attachmentResponses)
        {
            return new SubmitClaimsResponseDto
            {
                Message = "There were errors sending claims and attachments",
                Errors = BuildErrorListFromClaimsAndAttachments(claimsResponse, attachmentResponses)
            };
        }

        /// <summary>
        /// The list built from the claim is extended in place, so claim lines always come before
        /// attachment lines.
        /// </summary>
        private static List<string> BuildErrorListFromClaimsAndAttachments(SubmitClaimsResponseDto claimsResponse, List<SubmitClaimsResponseDto> attachmentResponses)
        {
            var list = BuildErrorListFromClaim(claimsResponse);
            list.AddRange(BuildErrorsListFromAttachments(attachmentResponses));
            return list;
        }

        /// <summary>
        /// A new presenter is built on each call over the same view; it keeps no state between
        /// messages.
        /// </summary>
        private void ShowSuccess(SubmitClaimsResponseDto submitClaimsResponseDto)
        {
            var classPresenter = new DisplaySubmitClaimResultShortPresenter(view);
            classPresenter.ShowSuccessResponse(submitClaimsResponseDto);
        }

        /// <summary>
        /// Same as ShowSuccess, except the presenter carries the error lines across and uses the
        /// error image.
        /// </summary>
        private void ShowError(SubmitClaimsResponseDto submitClaimsResponseDto)
        {
            var classPresenter = new DisplaySubmitClaimResultShortPresenter(view);
            classPresenter.ShowErrorResponse(submitClaimsResponseDto);
        }
    }
}
