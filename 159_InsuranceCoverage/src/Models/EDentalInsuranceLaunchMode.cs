/*
 * Two enums: launching from a claim or from a carrier, and the three kinds of insurance migration.
 */
namespace InsuranceCoverage.Models {
    public enum EDentalInsuranceLaunchMode {
        Claim,
        Carrier
    }

    public enum EInsuranceMigrateMode {
        Join,
        CarrierChange,
        SubscriberChange,
    }
}
