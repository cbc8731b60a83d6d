namespace Rallato.AccountAPI.Payments.Business
{
  using System;
  using System.Windows.Forms;
  using Rallato.AccountAPI.Payments.Forms;
  using Rallato.AccountAPI.Payments.Presenters;
  using Rallato.AccountAPI.Payments.Views;
  using Rallato.Common.Finance;
  using Rallato.POAssist;
  using Brivino.Pos.Core.FeatureFlipper;
  using Rallato.Persist.Core;
  using Pelnero.Common.DataAccess;
  using Pelnero.DorroRix.DataAccess;
  using Brivino.Pos.Core.Settings;

  /// <summary>
  /// Allows access to all of the adjustment controls.
  /// </summary>
  public static class AdjustmentController
  {
    #region Interface

    /// <summary>
    /// Launches the enter adjustment FORM dialog box which allows u
    /// to enter an adjustment.
    /// </summary>
    /// <param name="parentHandle">The parent handle.</param>
    /// <param name="patientId">The patient id.</param>
    /// <param name="isFamilyView">if set to <c>true</c> [is family view].</param>
    /// <returns>
    /// status code of the operation. if successful, it will return 1
    /// </returns>
    public static int LaunchEnterAdjustmentForm(IntPtr parentHandle, int patientId, bool isFamilyView)
    {
      int result;
      
      try
      {
        // Wrapping the native handle gives the window a parent handle, but this overload never
        // passes it to ShowDialog.
        NativeWindow window = new NativeWindow();
        window.AssignHandle(parentHandle);
        using (SelectAdjustmentForm frm = new SelectAdjustmentForm())
        {
          frm.PatientId = patientId;
          frm.IsFamilyView = isFamilyView;
          frm.ShowDialog();
        }

        result = 1;
      }
      catch (Exception ex)
      {
        // Any failure is reported only as result 0 plus console output. The 1 returned above means
        // the dialog ran, not that anything was saved.
        Console.WriteLine("Unable to launch enter adjustment form dialog : " + ex.Message);
        result = 0;
      }

      return result;
    }

    /// <summary>
    /// Constructs the presenter for the view specified.
    /// This is the caller's responsibility to manage the lifetimes of 
    /// the view.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="adjustmentManager">The adjustment manager.</param>
    /// <param name="view">The view.</param>
    /// <returns></returns>
    internal static BaseAdjustmentPresenter ConstructPresenter<T>(AdjustmentManager adjustmentManager, T view) where T : IEnterAdjustmentView
    {
      // Credit is tested first, so a view that implements both interfaces gets the credit
      // presenter.
      ICreditAdjustmentView creditView = view as ICreditAdjustmentView;
      if (creditView != null)
      {
        return new CreditAdjustmentPresenter(creditView, adjustmentManager);
      }

      IChargeAdjustmentView chargeView = view as IChargeAdjustmentView;
      if (chargeView != null)
      {
        // Only the charge presenter needs the options and feature flag services, so they are
        // created here, once per presenter.
        var optionsDao = OptionsDao.Factory.Make();
        var featureFlipperService = FeatureFlipperService.Factory.Make();
        return new ChargeAdjustmentPresenter(chargeView, adjustmentManager, featureFlipperService, optionsDao); 
      }
      
      // Thrown when the view implements neither adjustment interface.
      throw new ArgumentException("Unknown view Type", "view");
    }

    // This will be used by the current WinForms implementations of the Adjusments Form, but will NOT
    // be a requirement for any derived classed we may create for posting adjustments (IE: in reports)
    internal static bool LaunchEnterAdjustmentForm(IWin32Window parent, int patientId, bool isFamilyView, PaymentAdjustmentType paymentAdjustmentType)
    {
      IEnterAdjustmentView view;
      switch (paymentAdjustmentType)
      {
        case PaymentAdjustmentType.Credit:
          view = new CreditAdjustmentForm();
          break;
        // Any type other than Credit, including unexpected values, opens the charge form.
        default:
          view = new ChargeAdjustmentForm();
          break;
      }
      
      try
      {
        var adjustmentManager = AdjustmentManager.ForNewAdjustment(new Patient(patientId),
                                                                   paymentAdjustmentType ==
                                                                   PaymentAdjustmentType.Charge,
                                                                   isFamilyView);
        var presenter = ConstructPresenter(adjustmentManager, view);

        // The view is disposed in the finally block whatever Launch returns or throws. Exceptions
        // are not caught here and reach the caller.
        return presenter.Launch(true, parent);
      }
      finally
      {
        if (view != null)
        {
          view.Dispose();
        }
      }
    }

    /// <summary>
    /// Launches the edit adjustment form dialog box which allows u to 
    /// edit an existing adjustment.
    /// </summary>
    /// <param name="parentHandle">The parent handle.</param>
    /// <param name="adjustmentId">The adjustment id.</param>
    /// <returns>
    /// status code of the operation. if successful, it will return 1
    /// </returns>
    public static int LaunchEditAdjustmentForm(IntPtr parentHandle, int adjustmentId)
    {
      int result;

      try
      {
        AdjustmentManager adjustmentManager = AdjustmentManager.ForExistingAdjustment(adjustmentId);

        NativeWindow window = new NativeWindow();
        window.AssignHandle(parentHandle);
        IEnterAdjustmentView view;
        // The form is chosen from the stored adjustment's type, not from a value the caller passes
        // in.
        if (!adjustmentManager.AdjustmentType.IsChargeType)
        {
          view = new CreditAdjustmentForm();
        } 
        else 
        {
          view = new ChargeAdjustmentForm(); 
        }

        try
        {
          var presenter = ConstructPresenter(adjustmentManager, view);
          bool saved = presenter.Launch(true, window);

          // The result is 1 only when the presenter reports the adjustment was saved.
          result = saved ? 1 : 0;
        }
        finally
        {
          if (view != null)
          {
            view.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine("Unable to launch edit adjustment form dialog : " + ex.Message);
        result = 0;
      }
      
      return result;
    }


    /// <summary>
    /// Launches the enter claim adjustment form.
    /// </summary>
    /// <param name="parentHandle">The parent handle.</param>
    /// <param name="patientId">The patient id.</param>
    /// <param name="claimId">The claim id.</param>
    /// <param name="paymentAdjustmentType">The payment adjustment type.</param>
    /// <returns></returns>
    public static int LaunchEnterClaimAdjustmentForm(IntPtr parentHandle, int patientId, int claimId, PaymentAdjustmentType paymentAdjustmentType)
    {
        NativeWindow window = new NativeWindow();
        window.AssignHandle(parentHandle);
        IEnterAdjustmentView view;
        switch (paymentAdjustmentType)
        {
          case PaymentAdjustmentType.Credit:
            view = new CreditAdjustmentForm();
            break;
          default:
            view = new ChargeAdjustmentForm(); 
            break;
        }
      
        // This method has no catch, unlike the other launch methods, so exceptions reach the
        // native caller instead of turning into 0.
        try
        {
          var adjustmentManager = AdjustmentManager.ForNewClaimAdjustment(new Patient(patientId), claimId,
                                                                          paymentAdjustmentType ==
                                                                          PaymentAdjustmentType.Charge);
            var presenter = ConstructPresenter(adjustmentManager, view);
            bool saved = presenter.Launch(true, window);

            return saved ? 1 : 0;
        }
        finally
        {
          if (view != null)
          {
            view.Dispose();
          }
        }
    }

    #endregion
  }
}
