/*
 * Collection editor for wizard pages whose Add button always creates WizardPage items, whatever
 * the collection's element type.
 */
using System;
using System.ComponentModel.Design;

namespace Rallato.Controls.Core.Panels.Wizard
{
    public class WizardPagesCollectionEditor : CollectionEditor
    {
        public WizardPagesCollectionEditor( Type type )
            : base( type )
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof (WizardPage);
        }
    }
}
