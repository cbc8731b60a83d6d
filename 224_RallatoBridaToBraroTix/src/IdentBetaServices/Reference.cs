using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Rallato.BridaTo.BraroTix.IdentBetaServices {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void checkAvailableUpdatesCompletedEventHandler(object sender, checkAvailableUpdatesCompletedEventArgs e);
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void downloadPatientRequestedAccountInformationCompletedEventHandler(object sender, downloadPatientRequestedAccountInformationCompletedEventArgs e);
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void downloadPaymentInformationCompletedEventHandler(object sender, downloadPaymentInformationCompletedEventArgs e);
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void downloadQuestionnaireResponseSetsCompletedEventHandler(object sender, downloadQuestionnaireResponseSetsCompletedEventArgs e);
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void downloadUpdatedPatientInformationCompletedEventHandler(object sender, downloadUpdatedPatientInformationCompletedEventArgs e);
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void getCommTypesEnabledStatusCompletedEventHandler(object sender, getCommTypesEnabledStatusCompletedEventArgs e);
}

#pragma warning restore 1591
