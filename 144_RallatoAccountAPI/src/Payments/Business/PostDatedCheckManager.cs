namespace Rallato.AccountAPI.Payments.Business
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Rallato.Common.Finance;
  using Rallato.Controls.Core.DataProviders;
  using Rallato.POAssist;
  using Rallato.POAssist.Account;
  using Rallato.PORep;
  using Rallato.PORep.Finance;
  using Rallato.Persist;
  using Rallato.Persist.Common;
  using Rallato.Persist.Core;

  /// <summary>
  /// A IPostDatedChequeManager implemenation
  /// </summary>
  public class PostDatedCheckManager : IPostDatedCheckManager, IAllocationExtendedElement, IPaymentAllocationElement, IFamilyMembersProvider
  {
    #region Fields

    /// <summary>
    /// This is the post dated check record we will be manipulating.
    /// </summary>
    private PostDatedChequeRecord _baseRecord;

    /// <summary>
    /// The Payment Agreement record for the payment.
    /// </summary>
    private PmtAgreeRecord _pmtAgreeRecord;

    /// <summary>
    /// The Patient cheque is assiged to.  This might not be the postDatedCheck.ApplyToId
    /// dependinig on the PaymentAllocationType.
    /// </summary>
    private Patient _patient; 

    #endregion
  
    /// <summary>
    /// Default constructor.  Private so the class must be constructed by one of the 
    /// construction methods.
    /// </summary>
    private PostDatedCheckManager ()
    {
    }

    /// <summary>
    /// This line item is not part of a Claim.
    /// </summary>
    /// <value>
    /// Always returns false.
    /// </value>
    bool IAllocationExtendedElement.IsClaimContext
    {
      get
      {
        return false;
      }
    }
    
    /// <summary>
    /// Contains the type of constructions method used.
    /// </summary>
    public bool IsExistingTransaction { get; private set; }

    /// <summary>
    /// The guarantor id must be nonzero. Any failure inside the try is rethrown as a plain
    /// Exception carrying only the inner message, so the original stack trace is lost.
    /// </summary>
    internal static PostDatedCheckManager ConstructInstanceForNewCheque (int GuarantorId)
    {
      PostDatedCheckManager manager;

      manager = new PostDatedCheckManager();
      // The record is created before the id check, so the zero-id exception is thrown after this
      // allocation.
      manager._baseRecord = new PostDatedChequeRecord();

      if (GuarantorId == 0)
        throw new Exception("Invalid GuarantorId, cannot create Post Dated Cheque");

      try
      {
        DefaultPaymentOptionsManager option = new DefaultPaymentOptionsManager();

        manager._baseRecord.ApplyToId = GuarantorId;
        manager.PaymentAllocationType = option.AllocationType;

        // For family allocations the cheque is applied to the guarantor of the first family
        // member. That list is loaded using the guarantor id just assigned above, so the order of
        // these two steps matters.
        if (manager.PaymentAllocationType.IsFamilyAccountAllocation())
        {
          manager._baseRecord.ApplyToId = manager.FamilyMembers[0].GuarantorId;
        }

        // A new cheque starts as a single payment with no repeat interval. IsValid rejects a count
        // of 1 paired with any other interval.
        manager.Occurance = EPaymentAgreementInterval.Once;
        manager.NumberOccurances = 1;

        manager.PaymentType = manager._paymentTypeManager.GetDefaultPaymentTypeId();
        manager.PaymentSplitMethod = option.PaymentSplitMethod;
        // Returns an empty string when the patient has no primary provider.
        manager.ProviderId = manager.GetPatientsPrimaryProvider(GuarantorId);
        manager.LoadPaymentAgreeRecord();
      }
      catch (Exception ex)
      {
        throw new Exception("Unable to create new Post Dated Cheque: " + ex.Message);
      }

      return manager;
    }

    /// <summary>
    /// Retrieves the post dated cheque payment type from the list of payment types setup
    /// in the system.
    /// </summary>
    /// <returns>An ID of the cheque type</returns>
    public static byte GetPostDatedChequeDefaultPaymentTypeID() 
    {
      // Falls back to 1 when no payment type description contains the cheque text. The match is a
      // case-sensitive substring search, and the first match in load order wins.
      byte result = 1;   // default cash

      // attempt to find the cheque payment type

      EntityCollection<PaymentTypeRecord> payments = EntityCollection<PaymentTypeRecord>.LoadAll();
      foreach (PaymentTypeRecord pay in payments) 
      {
        if (pay.Description.IndexOf("Cheque Payment") >= 0) 
        {
          result = pay.Id;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Processes and posts all pending post dated cheques in the database.
    /// </summary>
    /// <returns></returns>
    public static bool PostAllPendingPostDatedCheques()
    {
      bool fAnyFailed = false;
      // The cast assumes LoadPendingCheques returns a List. A different collection type would
      // throw here.
      List<PostDatedChequeRecord> postDatedChecksColl = (List<PostDatedChequeRecord>)PostDatedChequeRecord.LoadPendingCheques();
      foreach (PostDatedChequeRecord pdcr in postDatedChecksColl)
      {
        // Date validation is skipped, so every pending cheque is posted whatever its date. One
        // failure does not stop the rest of the loop.
        if (!PostPendingPostDatedCheque(pdcr, true))
        {
          fAnyFailed = true;
        }
      }

      return !fAnyFailed;
    }

    /// <summary>
    /// Posts the specified post dated cheque.
    /// </summary>
    /// <param name="checkIn">The ID of the post dated cheque record you want to post.</param>
    /// <returns>true iff the record was succesfully posted</returns>
    public static bool PostPendingPostDatedCheque(int checkIn)
    {
      bool bReturn = false;
      PostDatedChequeRecord pdcr = new PostDatedChequeRecord(checkIn);
      // A ChequeId of 0 means no record was loaded for that id, and it is reported as a failed
      // post.
      if (pdcr.ChequeId != 0)
      {
        bReturn = PostPendingPostDatedCheque(pdcr);
      }
      
      return bReturn;
    }

    /// <summary>
    /// Posts the specified post dated cheque.
    /// </summary>
    /// <param name="record">The ID of the post dated cheque record you want to post.</param>
    /// <returns>true iff the record was succesfully posted</returns>
    public static bool PostPendingPostDatedCheque(PostDatedChequeRecord record)
    {
      return PostPendingPostDatedCheque(record, false);
    }

    /// <summary>
    /// Posts the specified post dated cheque.
    /// </summary>
    /// <param name="record">The ID of the post dated cheque record you want to post.</param>
    /// <param name="skipDateValidation">Indicates whether we should validate the cheque date for payment eligibility</param>
    /// <returns>true iff the record was succesfully posted</returns>
    public static bool PostPendingPostDatedCheque(PostDatedChequeRecord record, bool skipDateValidation)
    {
      bool bReturn = false;
      Provider provider = new Provider(record.ApplyToProviderId);
      // An unknown provider is cleared to null rather than failing the post.
      if (!provider.IsValid)
      {
        record.ApplyToProviderId = null;
      }

      // A payment type of 0 means none was chosen, so the default cheque type is used instead.
      if (record.PaymentTypeId == 0) // there was no payment type selected
      {
        record.PaymentTypeId = PostDatedCheckManager.GetPostDatedChequeDefaultPaymentTypeID();
      }

      if (skipDateValidation || CanPostPendingPostDatedCheque(record))
      {
        // now put the data collection set together
        PaymentManager pdcm = PaymentManager.ConstructInstanceForPostDatedCheque(record);

        // now let's create the payment / adjustment depending on the allocation type
        bReturn = pdcm.WritePayments();
        // The pending record is deleted only after the payments were written, so a failed write
        // leaves it in place for a later retry.
        if (bReturn)
        {
          // don't really need it any longer so delete it
          record.Delete(null);
        }
      }

      return bReturn;
    }

    /// <summary>
    /// Check if the specified post dated cheque can be posted or not
    /// The Post Dated cheque can NOT be posted if its date is still greater than the current date
    /// </summary>
    /// <param name="record">The post dated cheque record</param>
    /// <returns>true if the post dated cheque can be posted, false otherwise</returns>
    public static bool CanPostPendingPostDatedCheque(PostDatedChequeRecord record)
    {
      // Compares against the server date rather than the local clock, and drops the time of day. A
      // cheque dated today can therefore be posted.
      return record.ChequeDate <= Connection.GetTheServerTime().Date;
    }

    /// <summary>
    /// Check if the specified post dated cheque can be posted or not
    /// </summary>
    /// <param name="checkIn">The ID of the post dated cheque record you want to check</param>
    /// <returns>true if the post dated cheque can be posted, false otherwise</returns>
    public static bool CanPostPendingPostDatedCheque(int checkIn)
    {
      PostDatedChequeRecord record = new PostDatedChequeRecord(checkIn);

      return record.ChequeId != 0 && CanPostPendingPostDatedCheque(record);
    }

    /// <summary>
    /// Constructor a Post Dated Check Manager based on the specified Post Dated Check ID.  This will
    /// load all the data elements from the database.
    /// </summary>
    /// <param name="postDatedCheckId">The Post Dated Check ID</param>
    /// <returns>The instance.</returns>
    internal static PostDatedCheckManager ConstructInstanceForExistingPostDatedCheck(int postDatedCheckId)
    {
      PostDatedCheckManager manager;

      manager = new PostDatedCheckManager();
      // As in the new-cheque constructor, the record is loaded before the zero-id check throws.
      manager._baseRecord = new PostDatedChequeRecord(postDatedCheckId);

      if (postDatedCheckId == 0)
        throw new Exception("Invalid Post Dated Cheque Id");

      // In order for this to be a futer specific post dated check we need to have a 
      // payment agreement manager
      manager.LoadPaymentAgreeRecord();
      manager.Occurance = EPaymentAgreementInterval.Once;
      manager.NumberOccurances = 1;
      // Existing cheques are also forced to a single occurrence, so BuildPostDatedList never
      // expands them.
      manager.IsExistingTransaction = true;

      return manager;
    }
    
    #region Multiple occurances.

    /// <summary>
    /// The interval at which the plan will occur.
    /// </summary>
    public EPaymentAgreementInterval Occurance { get; set; }

    // gets the next record date
    private DateTime GetNextRecordDate(DateTime lastDate, EPaymentAgreementInterval pattern, DateTime firstChequeDate)
    {
      DateTime nextDate = lastDate;
      // Any interval not listed below leaves the date unchanged.
      switch (pattern)
      {
        case EPaymentAgreementInterval.BiWeekly:
          nextDate = nextDate.AddDays(14);
          break;

        case EPaymentAgreementInterval.SemiMonthly:
          // Semi-monthly uses the same 14-day step as bi-weekly.
          nextDate = nextDate.AddDays(14);
          break;
            
        case EPaymentAgreementInterval.Monthly:
          // AddMonths clamps to the last day of a month. For example, Jan 31 + 1 month becomes Feb
          // 28, and the next step would otherwise stay on the 28th.
          nextDate = nextDate.AddMonths(1);

          #region set appropriate day of month
          // need to get the proper day for the month as we want it...
          int day;
          // The date has drifted below the first cheque's day because of an earlier clamp. The
          // code moves back to the original day only when the month has room for it.
          if (nextDate.Day < firstChequeDate.Day)
          {
            // this happens when we get to the 31'st, thinks is the day it is on, then when we 
            // increment 1 day more, it thinks its the first of the month!
            int days =  DateTime.DaysInMonth(nextDate.Year, nextDate.Month);

            // Because the drift came from clamping, nextDate.Day is normally already the last day
            // of the month. That means this branch is reached only when the day falls short of the
            // month's length.
            if (nextDate.Day < days) // use day of month
            {
              day = firstChequeDate.Day;
            } else { // use end of month
              day = nextDate.Day;
            }
          } else {    // it's ok
            day = nextDate.Day;
          }
          #endregion
          // Rebuilt from parts, so the chosen day must exist in that month or the DateTime
          // constructor throws.
          nextDate = new DateTime(nextDate.Year, nextDate.Month, day);
          break;

        case  EPaymentAgreementInterval.Weekly:
          nextDate = nextDate.AddDays(7);
          break;

        case EPaymentAgreementInterval.Once:
          break;
      }

      return nextDate;
    }

    // generates a record with the specified paramenters
    private PostDatedChequeRecord GenerateRecord(EPaymentAgreementInterval ePattern, DateTime lastDate, int lastChequeNum, DateTime firstChequeDate)
    {

      // Each record copies its allocation, provider and payment agreement settings from the base
      // record. The cheque number is the previous number plus one, so a number that cannot be read
      // as an integer stops the sequence from advancing.
      return new PostDatedChequeRecord() 
      {
        CreateDate = DateTime.Now,
        ApplyToId = _baseRecord.ApplyToId,
        ApplyToPaymentAgreement = _baseRecord.ApplyToPaymentAgreement,
        BankNumber = BankNumber,
        ChequeAmount = Amount,
        ChequeDate = GetNextRecordDate(lastDate, ePattern, firstChequeDate),
        ChequeNumber = Convert.ToString(lastChequeNum + 1),
        PaymentTypeId = (int)PaymentType,
        ApplyToProviderId = _baseRecord.ApplyToProviderId,
        PaymentAllocationMethod = _baseRecord.PaymentAllocationMethod,
        PaymentSplitMethod = _baseRecord.PaymentSplitMethod,
      }; 
    }

    // builds a list of records to insert into the database
    private List<PostDatedChequeRecord> BuildPostDatedList()
    {
      List<PostDatedChequeRecord> postDatedList = new List<PostDatedChequeRecord>();

      if (IsNew)
      {
        // get the total number to do
        int count = this.NumberOccurances;
        // start with the first one.  this is the one with n = 0
        int nChequeNum;
        if (Int32.TryParse(this.ChequeNumber, out nChequeNum))
        {
          // Passing number minus 1 and the None interval makes the first record keep the entered
          // number and date exactly. For example, an entered 100 gives 100, then 101, 102 and so
          // on.
          postDatedList.Add(GenerateRecord(EPaymentAgreementInterval.Once, this.ChequeDate, nChequeNum - 1, this.ChequeDate));
        }
        else
        {
          // When the number is not an integer no first record is added. The loop below then
          // indexes an empty list and throws if more than one occurrence was requested.
          System.Windows.Forms.MessageBox.Show("Error incrementing post-dated cheque number from " + this.ChequeNumber, "Pelnero Dental Systems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        DateTime firstChequeDate = this.ChequeDate; // store the first cheque's date for future use
        count--;
        
        // Post-decrement runs the loop count-1 more times. For example, 3 occurrences give the
        // first record plus 2 in the loop.
        while (count-- > 0)
        {
          // now start with the other entries, IE: n = 1 to n
          if (Int32.TryParse(postDatedList[postDatedList.Count - 1].ChequeNumber, out nChequeNum))
          {
            // Each date steps from the previous record's date. The first cheque's date is passed
            // along so monthly steps can return to the original day after a month-end clamp.
            postDatedList.Add(GenerateRecord(this.Occurance, postDatedList[postDatedList.Count - 1].ChequeDate, nChequeNum, firstChequeDate));
          }
          else
          {
            System.Windows.Forms.MessageBox.Show("Error incrementing post-dated cheque number from " + postDatedList[postDatedList.Count - 1].ChequeNumber, "Pelnero Dental Systems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
          }
        }
      }

      return postDatedList;
    }

    /// <summary>
    /// Writes all the Post Dated Cheques based on the appropriate allocation type.
    /// </summary>
    /// <returns></returns>
    public bool WritePostDatedCheques()
    {
      bool fResult = false;
          
      try
      {
        // Existing cheques are updated in place. Only new ones are expanded into a series of
        // records.
        if (!IsNew)
        {
          fResult = this._baseRecord.Update();
        }
        else
        {
          bool fFailed = false;

          Manager dbManager = new Manager();

          using (Connection c = dbManager.CreateConnection())
          {
            c.Open();
            // All records in the series are inserted in one transaction, so either the whole
            // series is stored or none of it.
            c.BeginTransaction();

            List<PostDatedChequeRecord> postDatedList = BuildPostDatedList();

            foreach (PostDatedChequeRecord record in postDatedList)
            {
              fResult = record.Insert();
              if (!fResult)
              {
                fFailed = true;
                break;
              }
            }

            if (!fFailed)
            {
              c.Commit();
              // An empty list still commits and reports success.
              fResult = true;
            }
            else
            {
              c.Rollback();
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are written to the console and reported only as false, so the caller sees no
        // exception.
        Console.WriteLine("There was an error writing post dated cheque records.  : " + ex.Message);
        fResult = false;
      }
      
      return fResult;
    }

    /// <summary>
    /// Gets or sets the number occurances.
    /// </summary>
    /// <value>
    /// The number occurances.
    /// </value>
    public int NumberOccurances { get; set; }

    /// <summary>
    /// Sees if the values indictated by this form are are valid.
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
      bool fValid = true;

      // validate the number and occurances
      if (this.NumberOccurances == 1 && this.Occurance != EPaymentAgreementInterval.Once)
      {
        fValid = false;
      }

      return fValid;
    }
    #endregion
    #region IPostDatedCheckManager Members

    /// <summary>
    /// Gets a value indicating whether the cheque is new.
    /// </summary>
    /// <value><c>true</c> if the cheque is new; otherwise, <c>false</c>.</value>
    public bool IsNew
    {
      // A ChequeId of 0 means the record was never saved.
      get { return this._baseRecord.ChequeId == 0; }
    }

    #endregion

    #region IFamilyMembersProvider Members

    IEnumerable<ITransactionPatient> IFamilyMembersProvider.FamilyMembers
    {
      get { return this.FamilyMembers; }
    }

    #endregion

    private readonly PaymentTypeDataProvider _paymentTypeManager = new PaymentTypeDataProvider();

    private readonly List<Patient> _familyMembers = new List<Patient>();
    /// <summary>
    /// Gets the family members.
    /// </summary>
    /// <value>The family members.</value>
    public List<Patient> FamilyMembers
    {
      get
      {
        // Loaded lazily and only once. An empty family list is re-queried on every access, and a
        // later change to ApplyToId does not refresh the cache.
        if (this._familyMembers.Count == 0)
        {
          Patient selectedPatient = new Patient(this._baseRecord.ApplyToId);

          foreach (Patient patient in selectedPatient.FamilyList)
          {
            this._familyMembers.Add(patient);
          }
        }

        return this._familyMembers;
      }
    }

    /// <summary>
    /// Gets the patients primary provider.
    /// </summary>
    /// <param name="patientId">The patient id.</param>
    /// <returns>The patients primary authorized provider's ID.</returns>
    public string GetPatientsPrimaryProvider(int patientId)
    {
      string patientsPrimaryAuthorizedProvider = "";

      // The loaded patient is cached and reused while the id stays the same.
      if (this._patient == null || this._patient.PatientId != patientId)
      {
        this._patient = new Patient(patientId);

        if (this._patient != null && this._patient.PrimaryProviderId != null)
        {
          patientsPrimaryAuthorizedProvider = this._patient.PrimaryProviderId;
        }
      }
      else
      {
        if (this._patient.PrimaryProviderId != null)
        {
          patientsPrimaryAuthorizedProvider = this._patient.PrimaryProviderId;
        }
      }

      // This pulls the primary authorized provider from a Patient
      return patientsPrimaryAuthorizedProvider;
    }

    /// <summary>
    /// Gets or sets the type of the payment allocation.
    /// </summary>
    /// <value>The type of the payment allocation.</value>
    public EPaymentAllocationType PaymentAllocationType
    {
      get { return this._baseRecord.PaymentAllocationMethod; }
      set { this._baseRecord.PaymentAllocationMethod = value; }
    }

    /// <summary>
    /// Gets or sets the type of the payment split.
    /// </summary>
    /// <value>The type of the payment split.</value>
    public EPaymentSplitMethod PaymentSplitMethod
    {
      get { return this._baseRecord.PaymentSplitMethod; }
      set { this._baseRecord.PaymentSplitMethod = value; }
    }

    /// <summary>
    /// Gets or sets the cheque date.
    /// </summary>
    /// <value>The cheque date.</value>
    public DateTime ChequeDate
    {
      get { return this._baseRecord.ChequeDate; }
      set { this._baseRecord.ChequeDate = value; }
    }

    /// <summary>
    /// Gets or sets the amount.
    /// </summary>
    /// <value>The amount.</value>
    public Decimal Amount
    {
      get { return this._baseRecord.ChequeAmount; }
      set { this._baseRecord.ChequeAmount = value; }
    }

    /// <summary>
    /// Gets or sets the cheque number.
    /// </summary>
    /// <value>The cheque number.</value>
    public string ChequeNumber
    {
      get { return this._baseRecord.ChequeNumber; }
      set { this._baseRecord.ChequeNumber = value; }
    }

    /// <summary>
    /// Gets or sets the bank number.
    /// </summary>
    /// <value>The bank number.</value>
    public string BankNumber
    {
      get { return this._baseRecord.BankNumber; }
      set { this._baseRecord.BankNumber = value; }
    }

    /// <summary>
    /// Gets or sets the type of the payment.
    /// </summary>
    /// <value>The type of the payment.</value>
    public short PaymentType
    {
      get { return (short)this._baseRecord.PaymentTypeId; }
      set { this._baseRecord.PaymentTypeId = (int)value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [apply to payment agreement].
    /// </summary>
    /// <value><c>true</c> if [apply to payment agreement]; otherwise, <c>false</c>.</value>
    public bool ApplyToPaymentAgreement
    {
      get { return this._baseRecord.ApplyToPaymentAgreement; }
      set { this._baseRecord.ApplyToPaymentAgreement = value; }
    }

    /// <summary>
    /// Gets or sets the patient id.
    /// </summary>
    /// <value>The patient id.</value>
    public int PatientId
    {
      get { return this._baseRecord.ApplyToId; }
      set { this._baseRecord.ApplyToId = value; }
    }

    /// <summary>
    /// Gets or sets the provider id.
    /// </summary>
    /// <value>The provider id.</value>
    public string ProviderId
    {
      get { return this._baseRecord.ApplyToProviderId; }
      set { this._baseRecord.ApplyToProviderId = value; }
    }

    // loads the payment agreement record from the database
    private void LoadPaymentAgreeRecord()
    {
      // Looks up the payment agreement with the current ApplyToId as the guarantor. For family
      // allocations it must run after ApplyToId has been rewritten.
      if (this._baseRecord != null)
        this._pmtAgreeRecord = PmtAgreeRecord.GetPmtAgreementForGuar(this._baseRecord.ApplyToId, null);
    }

    /// <summary>
    /// Determines whether this instance has payment agreement.
    /// </summary>
    /// <returns><c>true</c> if [has payment agreement]; otherwise, <c>false</c>.</returns>
    public bool HasPaymentAgreement()
    {
      return this._pmtAgreeRecord != null;
    }

    #region IPaymentAllocationExtendedElement Members

    /// <summary>
    /// Gets a value indicating whether this instance is history payment.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is history payment; otherwise, <c>false</c>.
    /// </value>
    public bool IsHistoryPayment
    {
      get { return false; }
    }

    /// <summary>
    /// Gets the current apply to person foriegn key
    /// </summary>
    public int ApplyToSpecificPatient
    {
      get
      {
        int patientId = 0;

        if (this.PaymentAllocationType.IsFamilyAccountAllocation()) // the patient is the guarantor
        {
          // First() throws if the family list is empty.
          patientId = this.FamilyMembers.First().Guarantor.PatientId;
        }
        else 
        {
          // The match is on the attachment foreign key, not the patient id. The property returns 0
          // when no family member matches.
          Patient p = this.FamilyMembers.Find((pat) => pat.AttachmentKey.ForiegnKey == this._baseRecord.ApplyToId);
          patientId = (p != null) ? p.PatientId : 0;
        }

        return patientId;
      }
    }


    /// <summary>
    /// Gets the Payment Type Provider that is to be used during the ctors of 
    /// this instance.
    /// </summary>
    public PaymentTypeDataProvider PaymentTypeProvider
    {
      get { return this._paymentTypeManager; }
    } 

    #region ISetApplyToSpecificPatient Members

    /// <summary>
    /// Sets the "apply to" foriegn key for this instance.
    /// </summary>
    /// <param name="patientID">The patient ID to use as the apply to value.</param>
    /// <returns>true if the element was set to the specified patient id, false otherwise</returns>
    public bool SetApplyToSpecificPatient(int patientID)
    {
      // Zero means apply to the guarantor, taken from the first family member. This always reports
      // success.
      if (patientID == 0) // default to set to guarantor
      {
        this._baseRecord.ApplyToId = this.FamilyMembers[0].GuarantorId;
      }
      else
      {
        this._baseRecord.ApplyToId = patientID;
      }
      return true;
    }

    #endregion
    #endregion
  }
}
