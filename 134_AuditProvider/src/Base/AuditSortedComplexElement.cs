/*
 * Renders its children sorted by their own rendered text, ignoring case, instead of in the order
 * they were added.
 */
using System;
using System.Collections.Generic;
using Rallato.Common;

namespace AuditProvider.Base
{
    public class AuditSortedComplexElement : AuditComplexElementBase
    {
        private class AuditElementsStringComparer : IComparer<IAuditElement>
        {
            #region IComparer<IAuditElement> Members

            public int Compare(IAuditElement x, IAuditElement y)
            {
                // Each comparison renders both elements in full, so sorting costs a ToString call
                // per element per comparison.
                return String.Compare(x.ToString(), y.ToString(),true);
            }

            #endregion IComparer<IAuditElement> Members
        }

        private List<IAuditElement> _auditElements;

        /// <summary>
        /// The base constructor assigns its new list through this overridden setter, so
        /// _auditElements is set before the first get.
        /// </summary>
        protected override List<IAuditElement> AuditElements
        {
            get
            {

                // Sorts in place on every read, including the read inside AddElement, so the order
                // in which children were added is not kept.
                _auditElements.Sort(new AuditElementsStringComparer());
                return _auditElements;
            }
            set
            {
                _auditElements = value;
            }
        }
    }
}
