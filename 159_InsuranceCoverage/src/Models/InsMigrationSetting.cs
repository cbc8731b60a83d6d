namespace InsuranceCoverage.Models
{
  /// <summary>
  /// Migration setting for an insurance payer. Trasnfer or do not transfer insurance payer adjustment when creating a Q Series insurance plan.
  /// </summary>
  public class InsMigrationSetting
  {
    /// <summary>
    /// The enumeration of the migration type.
    /// </summary>
    public enum EDestinationTarget
    {
      /// <summary>
      /// New creates a plan named Name; Other targets an existing plan by TargetId;
      /// CustomDefinition targets a custom definition.
      /// </summary>
      DoNotTransfer, New, Other, CustomDefinition
    }

    /// <summary>
    /// The name of the payer.
    /// </summary>
    public string SourceName { get; set; } = string.Empty;

    /// <summary>
    /// The name of the insurance plan.
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// The source insurance payer id.
    /// </summary>
    public int SourceId { get; set; }

    /// <summary>
    /// Where to transfer the payer to.
    /// </summary>
    public EDestinationTarget TargetType { get; set; }

    /// <summary>
    /// Transfer payer to this insurance plan if the destination is another existing insurance plan.
    /// </summary>
    public int TargetId { get; set; }

    /// <summary>
    /// Transfer payer to this insurance plan deductible category if the destination is an existing custom definition.
    /// </summary>
    public byte IsDeductible { get; set; }

    /// <summary>
    /// the text display of the destination.
    /// </summary>
    public string TargetTypeDisplayText => ToString();

    /// <summary>
    /// Get the text represention of the destination
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Other and CustomDefinition show just Name; New is prefixed so a plan still to be created
      // is distinguishable.
      switch (TargetType)
      {
        case EDestinationTarget.DoNotTransfer:
          return "Do Not Transfer";
        case EDestinationTarget.New:
          return "[New] " + Name;
        default:
          return Name;
      }
    }

    /// <summary>
    /// Make a copy of this object
    /// </summary>
    /// <returns></returns>
    public InsMigrationSetting Copy()
    {
      // Only the destination fields are copied; SourceName and SourceId stay at their defaults, so
      // the copy keeps the target but not the source payer.
      return new InsMigrationSetting()
      {
        Name = Name,
        IsDeductible = IsDeductible,
        TargetId = TargetId,
        TargetType = TargetType
      };
    }
  }
}
