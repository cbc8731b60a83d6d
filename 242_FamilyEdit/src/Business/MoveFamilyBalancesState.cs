namespace FamilyEdit.Business
  {
	/// <summary>
	/// This enum defines the different states that the MoveFamilyBalancesCpntrl can have
	/// </summary>
	public enum MoveFamilyBalancesState
    {
    /// <summary>
    /// Values pair each family (F1, F2) with mv, kp or na. F1mv_F2mv is documented as moving from
    /// Family 1 to Family 2.
    /// </summary>
    F1mv,
    F1kp,
    F1mv_F2na,
    F1kp_F2na,
    F1na_F2mv,
    F1na_F2kp,
    F1kp_F2kp,
    F1kp_F2mv,
    F1mv_F2kp,
    /// <summary>
    /// Some number is being moved from Family 1 to Family 2.
    /// </summary>
    F1mv_F2mv
  }
}
