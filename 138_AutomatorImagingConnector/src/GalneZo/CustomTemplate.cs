using System.Data.SqlClient;

namespace Automator.ImagingConnector.GalneZo
{
    /// <summary>
    /// Container for a row in the CustomTemplate table.
    /// </summary>
    public class CustomTemplate : TableRowBase
    {
        #region Properties

        /// <summary>
        /// Identifier of this row of data.
        /// </summary>
        public long CustomTemplateId => Id;

        /// <summary>
        /// The form of the custom template grid image.
        /// </summary>
        public string Template => (string)DataRow["Template"];

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the name of the corresponding database table.
        /// </summary>
        protected override string TableName => "CustomTemplate";

        /// <summary>
        /// Gets the name of the corresponding primary key.
        /// </summary>
        protected override string PrimaryKeyName => "CustomTemplateID";

        #endregion

        #region Constructors

        /// <summary>
        /// Loads a row from the CustomTemplate table in the associated database.
        /// </summary>
        /// <param name="id">Key to retrieve row from db.</param>
        public CustomTemplate(long id) : base(id)
        {
        }

        #endregion
    }
}
