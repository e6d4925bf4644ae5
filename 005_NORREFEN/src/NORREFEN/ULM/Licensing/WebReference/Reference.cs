namespace NORREFEN.ULM.Licensing.WebReference
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void CheckDateCompletedEventHandler(object sender, CheckDateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void HelloCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void RunStoredProcedureCompletedEventHandler(object sender, RunStoredProcedureCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void RunStoredProcedureV2CompletedEventHandler(object sender, RunStoredProcedureV2CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void ValidateLicenseCompletedEventHandler(object sender, ValidateLicenseCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void ValidateLicenseV2CompletedEventHandler(object sender, ValidateLicenseV2CompletedEventArgs e);
}
