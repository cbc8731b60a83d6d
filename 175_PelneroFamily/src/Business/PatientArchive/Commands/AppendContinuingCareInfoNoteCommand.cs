/*
 * Adds a section to the archive note that lists each pending continuing-care item as its type and
 * due date, with "; " between items. It runs only when the context holds at least one item. It
 * appends to the note text built by earlier steps rather than replacing it.
 */
using System;
using System.Linq;
using System.Text;
using Rallato.Common;

namespace Pelnero.Family.Business.PatientArchive.Commands
{
    internal class AppendContinuingCareInfoNoteCommand : ArchiveCommandBase
    {
        private const string NoteHeader = ">Continuing Care Information: ";
        public override string StepName
        {
            get { return "Append Continuing Care Info Note"; }
        }

        public override bool CanExecute( IPatientArchiveContext context )
        {
            return context.ContinuingCare.Any();
        }

        public override void Execute( IPatientArchiveContext context )
        {
            var builder = new StringBuilder();
            const string separator = "; ";
            builder.AppendLine();
            builder.Append( NoteHeader );
            foreach ( var item in context.ContinuingCare )
            {
                // The date format comes from the regional settings, so the note shows dates the
                // way this region writes them.
                var date = item.DueDate.ToString( RegionSpecificStringGetter.GetDateFormat() );
                builder.AppendFormat( "{0} {1}", item.Type, date );
                // The separator is left off only for the item that equals the last one, so two
                // items give "TypeA date1; TypeB date2" with nothing after date2.
                if (item != context.ContinuingCare.Last())
                    builder.Append( separator );
            }
            context.ArchiveNote += builder.ToString();
        }
    }
}
