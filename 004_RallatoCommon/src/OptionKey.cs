using Rallato.Common.Attributes;

namespace Rallato.Common
{
	/// <summary>
	/// Members have implicit values starting at 0 in declaration order. Inserting or reordering
	/// shifts every later value, so add new sections at the end.
	/// </summary>
	public enum OptionSection : uint
	{
		General,
		Ledger,
		Chart,
		Office,
		Appointment,
		Family,
		PaymentPrefs,
		TxPlanner,
		ADJUSTMENTS,
		PAYMENTS,
		Report,
		DXPort,
		CdtUtil,
		DorroRix,
		Settings,
		QuickBill,
		PaymentMerchantCredentials,
		InsurancePay,
		CustomerInfo,
	    NetPromoterScore,
		AutoUpdateStatus
	}

    //List of the Options Enums
    public enum OptionKey : uint
    {
        /// <summary>
        /// OptionKey values are implicit too, starting at 0. New keys go at the end so stored
        /// numeric values keep their meaning.
        /// </summary>
        [OptionInfo(OptionSection.General)]
        DefaultClaimBillingProvider,  
        [OptionInfo(OptionSection.General)]
        DefaultClaimBillingProviderID,  
        [OptionInfo(OptionSection.General)]
        UseClaimBillingProviderName,  
        [OptionInfo(OptionSection.General)]
        DefaultClaimBillingProviderNameToUse,  
        [OptionInfo(OptionSection.General)]
        DefaultClaimRenderingProvider,  
        [OptionInfo(OptionSection.General)]
        DefaultClaimRenderingProviderID,  
        [OptionInfo(OptionSection.General)]
        DefaultClaimPayToProvider,  
        [OptionInfo(OptionSection.General)]
        DefaultClaimPayToProviderID,  
        [OptionInfo(OptionSection.General)]
        UseClaimPayToProviderName,  
        /// <summary>
        /// KeyName overrides the stored key name, so the stored name differs from the member name
        /// here.
        /// </summary>
        [OptionInfo(OptionSection.General, KeyName = "DefaultClaimPayToProviderToUse")]
        DefaultClaimPayToProviderNameToUse,  
        /// <summary>
        /// The setting the path to shared folder of pelnero network
        /// </summary>
        [OptionInfo(OptionSection.General)]
        CommonPath,
		/// <summary>
		/// The default pelnero folder. Best use case 
		/// is to replace value of the "Folder" key used in 
		/// CDT4250.INI, 9525.INI
		/// </summary>
		[OptionInfo(OptionSection.General)]
		Path,

        //Options of the Ledger section
        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_DisplayCreditAmount", OldGroupName = "PELNERO", KeyType = typeof(int))]
        DisplayCreditAmount,

        /// <summary>
        /// OptionMigration names the older group and key this value is migrated from.
        /// </summary>
        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_PrePayEnabled")]
        IsPrePaymentAllocationEnabled,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_PrePayProvider")]
        AutoPrePaymentAllocationProvider,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_PrePayAdjCreditID")]
        DefaultAllocationCreditAdjustmentTypeId,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_PrePayAdjDebitID")]
        DefaultAllocationChargeAdjustmentTypeId,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_PrePayAdjItemizeForBillStmts")]
        IsItemizeAllocationOffsettingEnabled,

        /// <summary>
        /// Kept only so migration can still find this key. Removing it breaks migration, and it
        /// also shifts later implicit values.
        /// </summary>
        [OptionInfo(OptionSection.Ledger, Description="Indicates if allocate credit balance functionality is enable.")]
        [OptionMigration("LEDGER", "ML_AllocCreditBalEnabled")]
        [System.Obsolete("Should not be used any more, required only for migration process.")]
        IsAllocateCreditBalanceEnabled,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_EnableAutomaticWriteOff")]
        EnableAutomaticWriteOff,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_UpdatePaymentTable")]
        UpdatePaymentTable,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_EnableAutomaticInsCorrection")]
        EnableAutomaticInsCorrection,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_CopyeEobToDocCenter")]
        CopyeEobToDocCenter,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_DefaultInsRefundAdjType")]
        DefaultInsRefundAdjType,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_DefaultInsWriteOffAdjType")]
        DefaultInsWriteOffAdjType,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_DefaultInsOverpaymentAdjType")]
        DefaultInsOverpaymentAdjType,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_DefaultInsUnderpaymentAdjType")]
        DefaultInsUnderpaymentAdjType,

        [OptionInfo(OptionSection.Ledger)]
        [OptionMigration("LEDGER", "ML_HowToGetAdjustments")]
        HowToGetAdjustments,

        //Options of the Family section
        [OptionInfo(OptionSection.Family)]
        DefaultArchiveOffsettingCreditAdjustmentTypeId,

        [OptionInfo(OptionSection.Family)]
        DefaultArchiveOffsettingChargeAdjustmentTypeId,

        [OptionInfo(OptionSection.Family)]
        DefaultFamilyEditCreditAdjustmentTypeId,

        [OptionInfo(OptionSection.Family)]
        DefaultFamilyEditChargeAdjustmentTypeId,

        //Options of the Office section
        [OptionInfo(OptionSection.Office)]
        DefaultInactivateOffsettingCreditAdjustmentTypeId,

        [OptionInfo(OptionSection.Office)]
        DefaultInactivateOffsettingChargeAdjustmentTypeId,

        //Options of the PaymentPrefs section
        [OptionInfo(OptionSection.PaymentPrefs)]
        AllocationType,

        [OptionInfo(OptionSection.PaymentPrefs)]
        SplitMethod,

        [OptionInfo(OptionSection.PaymentPrefs)]
        AutoAllocateToInactiveProviders,
		
        //Options of the TxPlanner section
        [OptionInfo(OptionSection.TxPlanner, KeyName = "DEFCASEEXPDATEINDEX")]
        DefaultCaseExpirationDateIndex,

        //Options that are from undefined sections
        [OptionInfo(true)]
        ProviderCreditBalancesManagerFilter,
        
        //Options for Adjustment EOB translation
        [OptionInfo(OptionSection.ADJUSTMENTS, KeyName = "COLLECTIONRPT")]
        [OptionValueSize(OptionStringValueSize.DefinitionIdsArray)]
        AdjustmentCollectionRpt,
        
        /// <summary>
        /// The same KeyName appears under the PAYMENTS section. The section keeps the two keys
        /// apart.
        /// </summary>
        [OptionInfo(OptionSection.ADJUSTMENTS, KeyName = "COLLECTIONS")]
        [OptionValueSize(OptionStringValueSize.DefinitionIdsArray)]
        AdjustmentCollections,
        
        /// <summary>
        /// DefinitionIdsArray allows 912 for this value instead of the default 255.
        /// </summary>
        [OptionInfo(OptionSection.ADJUSTMENTS, KeyName = "PRODUCTION")]
        [OptionValueSize(OptionStringValueSize.DefinitionIdsArray)]
        AdjustmentProduction,
        
        //Options for Payment EOB translation
        [OptionInfo(OptionSection.PAYMENTS, KeyName = "COLLECTIONRPT")]
        [OptionValueSize(OptionStringValueSize.DefinitionIdsArray)]
        PaymentCollectionRpt,
        
        [OptionInfo(OptionSection.PAYMENTS, KeyName = "COLLECTIONS")]
        [OptionValueSize(OptionStringValueSize.DefinitionIdsArray)]
        PaymentsCollections,
        
        [OptionInfo(OptionSection.PAYMENTS, KeyName = "OTHCOLL")]
        [OptionValueSize(OptionStringValueSize.DefinitionIdsArray)]
        PaymentsOtherCollections,
        
        //Options for the Report section
        [OptionInfo(OptionSection.Report, IsMachineSpecific = false)]
        DailyCollInclCheckDetail,

        /// <summary>
        /// These Report keys set IsMachineSpecific to false explicitly.
        /// </summary>
        [OptionInfo(OptionSection.Report, IsMachineSpecific = false, Description="Flag indicates do we need to check are there any PA Reports files or it already has been done.")]
        AnyPAReportsFilesExisted,

        [OptionInfo(OptionSection.Report, IsMachineSpecific = false, Description = "Contains a date when user selected importing of PA reports later.")]
        PAImportPostponeDate,

        [OptionInfo(OptionSection.Report, IsMachineSpecific = false, Description = "Indicates PA history import status.")]
        PAHistoryImportStatus,

        [OptionInfo(OptionSection.Report, IsMachineSpecific = false, Description = "Indicates GUID of current running machine.")]
        PALastRunningGUID,

        [OptionInfo(OptionSection.Report, IsMachineSpecific = false, Description = "Indicates last 5 minutes if conversion is still running.")]
        PALastRunning5Minutes,

        [OptionInfo(OptionSection.Report, IsMachineSpecific = false, Description = "Indicates selected option for running.")]
        PAImportOption,
        

        //Options for the DXPort section
        [OptionInfo(OptionSection.DXPort, KeyName = "QBPRODUCTION")]
        DxPortProduction,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBINCPRODUCTION")]
        DxPortIncludeProduction,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBCOLLECTION")]
        DxPortCollections,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBINCCOLLECTION")]
        DxPortIncludeCollections,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBOTHCOLL")]
        DxPortOtherCollections,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBINCOTHCOLL")]
        DxPortIncludeOtherCollections,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBAR")]
        DxPortARAccount,

        [OptionInfo(OptionSection.DXPort, KeyName = "QBCUSTOMER")]
        DxPortCustomerName,

        //Options for the CDTUtil section
        [OptionInfo(OptionSection.CdtUtil)]
        ProcCodeVersion,

        [OptionInfo(OptionSection.CdtUtil)]
        DoNotNotifyAboutCdtUpdateOnMachines,

        //Options for DorroRix
        [OptionInfo(OptionSection.DorroRix)]
        IsActivated,
        /// <summary>
        /// Each DorroRix key has its own attribute. An attribute applies only to the member that
        /// follows it.
        /// </summary>
        [OptionInfo(OptionSection.DorroRix)]
        IsDorroRixActivatedInSiebel,
        [OptionInfo(OptionSection.DorroRix)]
        InsurancePayEnabled,

		/// <summary>
		/// The only key in the Settings section.
		/// </summary>
		[OptionInfo(OptionSection.Settings)]
		NationLocale,

		// This GUID is defined in Siebel as the DatabaseGUID
		// and should be unique. It should not change until its
		// associated Siebel record is deleted and re-created
		[OptionInfo(OptionSection.General)]
		DatabaseGUID,

		//Options for the QBS Options
		[OptionInfo(OptionSection.QuickBill)]
		DefaultDeliveryMethod,
		[OptionInfo(OptionSection.QuickBill)]
		EnableEstatements,
		[OptionInfo(OptionSection.QuickBill)]
		EnableMailedStatements,
		/// <summary>
		/// Takes the same OptionInfo(true) form as ProviderCreditBalancesManagerFilter, listed
		/// under options from undefined sections. KeyName renames its stored key.
		/// </summary>
		[OptionInfo(true, KeyName = "DefaultProvider")]
		DefaultWorkstationProvider,

		//Customer information
        [OptionInfo(OptionSection.CustomerInfo, KeyName = "ID")]
        CustomerId,

        // POAssist's user settings folder on this machine (saved report files live under it)
        [OptionInfo(true, KeyName = "UserSettingsDir")]
        POAssist_UserSettingsDir,

        // Insurance card pay switch, "1"/"0" (167's InsurancePayFeatureDao)
        [OptionInfo(OptionSection.InsurancePay)]
        AllowCreditCardForEstimatingInsurance,

        // A Canadian practice, 1/0 (120's OptionsDao)
        [OptionInfo(OptionSection.Settings)]
        IsCanada,

        // 144's ledger: credit adjustments that overpay a provider go to the hot-list provider when on
        [OptionInfo(OptionSection.Ledger)]
        OverpayHotlistEnabled,
        [OptionInfo(OptionSection.Ledger)]
        OverpayHotlistProviderId,

        // 144's credit balance allocation: negative insurance estimates count as prepayment
        [OptionInfo(OptionSection.Ledger)]
        APPLY_NEG_ESTIMATES_TO_PREPAY,

        // 144's credit balance allocation limits of the patient balance statements
        [OptionInfo(OptionSection.Ledger)]
        PatientBalanceStatementPatientOtherCreditAllocationLimit,
        [OptionInfo(OptionSection.Ledger)]
        PatientBalanceStatementPatientMinGuarPercentAllocationLimit,

        // 144's tax/discount window: a retail practice and its common (retail) provider
        [OptionInfo(OptionSection.General)]
        _RetailProduct,
        [OptionInfo(OptionSection.General)]
        _CommonProvider,

        // 214: a received electronic EOB is also filed in Document Center, 1/0 (default 1)
        [OptionInfo(OptionSection.General)]
        EOBInDocumentCenter
    }
}
