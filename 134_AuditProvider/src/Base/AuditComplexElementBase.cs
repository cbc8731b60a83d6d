/*
 * Builds one audit text from a header, a list of child elements and a footer, joined in that order
 * with no separators. Children are appended through the AddElement overloads, and raw arguments
 * are wrapped in a SimpleAuditElement. A null header or footer adds nothing. ToString reads the
 * child list through the virtual AuditElements property, so a subclass can change the order in
 * which children are rendered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common;

namespace AuditProvider.Base
{
    public class AuditComplexElementBase : IAuditElement
    {
        #region Constructors

        public AuditComplexElementBase()
        {
            // The two-argument constructor chains here first, so the list exists before Header and
            // Footer are assigned.
            AuditElements = new List<IAuditElement>();
        }

        public AuditComplexElementBase(IAuditElement header, IAuditElement footer): this()
        {
            Header = header;
            Footer = footer;
        }

        #endregion Constructors

        #region Protected and Virtual Settings

        public virtual IAuditElement Header { get; set; }

        public virtual IAuditElement Footer { get; set; }

        protected virtual List<IAuditElement> AuditElements { get; set; }

        /// <summary>
        /// Static, so it is read from region settings once for the type, not once per instance.
        /// </summary>
        protected static string DefaultDateFormat = RegionSpecificStringGetter.GetDateFormat();
        protected const string DefaultMoneyFormat = "0.00";

        #endregion Protected and Virtual Settings

        #region IAuditElement Members

        public override string ToString()
        {
            StringBuilder expandToString = new StringBuilder();

            expandToString.Append(Header?.ToString());

            foreach (IAuditElement element in AuditElements)
            {
                expandToString.Append(element.ToString());
            }

            expandToString.Append(Footer?.ToString());

            return expandToString.ToString();
        }

        #endregion IAuditElement Members

        #region Public Methods

        public virtual void AddElement(IAuditElement element)
        {
            AuditElements.Add(element);
        }

        /// <summary>
        /// A SimpleAuditElement built this way keeps the "{0}" format, so AddElement(5, "x")
        /// renders only "5".
        /// </summary>
        public virtual void AddElement(params object[] parameters)
        {
            AuditElements.Add(new SimpleAuditElement(parameters));
        }

        /// <summary>
        /// A string first argument selects this overload, so AddElement("abc") uses "abc" as the
        /// format with no parameters.
        /// </summary>
        public virtual void AddElement(string format, params object[] parameters)
        {
            AuditElements.Add(new SimpleAuditElement(format, parameters));
        }

        #endregion Public Methods
    }
}
