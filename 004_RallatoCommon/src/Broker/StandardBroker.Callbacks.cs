namespace Rallato.Common.Broker
{
    public abstract partial class StandardBroker
    {
        // The operations of the modules' brokers as their plug-ins name them (Automator's chart
        // panel, 091, answers "Select", "Cleared", "Selection", "Add", "Change").
        public const string BROKER_CALLBACK_QUERY = QueryOperation;
        public const string BROKER_CALLBACK_ADD = AddOperation;
        public const string BROKER_CALLBACK_DELETE = DeleteOperation;
        public const string BROKER_CALLBACK_UPDATE = UpdateOperation;
        public const string BROKER_CALLBACK_REFRESH = "Refresh";
        public const string BROKER_CALLBACK_SELECT = "Select";
        public const string BROKER_CALLBACK_CLEARED = "Cleared";
        public const string BROKER_CALLBACK_SELECTION = "Selection";
        public const string BROKER_CALLBACK_CHANGE = "Change";
    }
}
