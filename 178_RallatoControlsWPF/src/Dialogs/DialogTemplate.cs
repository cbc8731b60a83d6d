namespace Rallato.Controls.WPF.Dialogs
{
    /// <summary>
    /// Specifies the visual style used for the display of dialog boxes by a CommonDialogService instance.
    /// The selected enumeration must match a resource dictionary instance registered with your application.
    /// </summary>
    public enum DialogTemplate
    {
        /// <summary>
        /// Represents an application defined look for a dialog. Selecting this option requires you to register a
        /// resource dictionary defining a View and ViewModel DataTemplate pairing for each custom
        /// dialog supported by your application.
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Represents the default template for the display of dialog boxes.
        /// </summary>
        [TemplateDefinition("CommonDialogTemplateKey",
            "pack://application:,,,/Controls.WPF;component/Dictionaries/DialogDictionary.xaml")]
        Common,

        /// <summary>
        /// Represents a visually simple dialog box with two buttons.
        /// </summary>
        [TemplateDefinition("CommonOkDialogTemplateKey",
            "pack://application:,,,/Controls.WPF;component/Dictionaries/DialogDictionary.xaml")]
        CommonOk,

        /// <summary>
        /// Represents a visually simple dialog box with a close button.
        /// </summary>
        [TemplateDefinition("CommonCloseDialogTemplateKey",
            "pack://application:,,,/Controls.WPF;component/Dictionaries/DialogDictionary.xaml")]
        CommonClose
    }
}
