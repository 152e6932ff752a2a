namespace MyApp.Creditors.StdSharedPlugin.App.Translations
{
    /// <summary>
    /// The type of the creditors' localizer; its keys are the Catalan texts, shown as they are
    /// when no resource holds them.
    /// </summary>
    public class CreditorsTranslation
    {
    }
}

namespace MyApp.Creditors.StdSharedPlugin.Data.Requests
{
    /// <summary>
    /// The keys of one creditor.
    /// </summary>
    public record CreditorPkeysReq
    {
        public int CodiEmpresa { get; init; }
        public int CodiCreditor { get; init; }
    }
}

namespace MyApp.Creditors.StdSharedPlugin.State
{
    /// <summary>
    /// The state of the creditors' grid page, kept for the circuit.
    /// </summary>
    public interface ICreditorGridPageState
    {
    }

    public class CreditorGridPageState : ICreditorGridPageState
    {
    }
}
