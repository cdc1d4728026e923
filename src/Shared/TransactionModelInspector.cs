/*
 * Two attribute holders. UnmutableAttributes is a read-only set of flags with defaults, which can
 * be set only through its constructor. ApplicationAttributes is a mutable settings bag that
 * serializes its six fields in a fixed order.
 */
namespace Shared {
    public class UnmutableAttributes {

        /// <summary>
        /// Get-only auto-properties can be assigned only by initializers or constructors. They are
        /// virtual, so a subclass that overrides a getter ignores whatever the constructor stored.
        /// </summary>
        public virtual bool canShowReturningCustomerView { get; } = false;
        public virtual bool showMinimalMenuOnly { get; } = false;
        public virtual bool useAnimations { get; } = true;
        public virtual bool shouldDeleteAdminPrefs { get; }
        public virtual bool showSwitchScannerMenuComponent { get; }
        public virtual bool supportsMock { get; }

        /// <summary>
        /// new UnmutableAttributes() binds to this constructor rather than the one with optional
        /// arguments. Both give the same values: false, false, true, then false for the remaining
        /// three.
        /// </summary>
        public UnmutableAttributes() { }

        public UnmutableAttributes(bool canShowReturningCustomerView = false, bool showMinimalMenuOnly = false,
            bool useAnimations = true, bool shouldDeleteAdminPrefs = false,
            bool showSwitchScannerMenuComponent = false, bool supportsMock = false) {
            
            this.canShowReturningCustomerView = canShowReturningCustomerView;
            this.showMinimalMenuOnly = showMinimalMenuOnly;
            this.useAnimations = useAnimations;
            this.shouldDeleteAdminPrefs = shouldDeleteAdminPrefs;
            this.showSwitchScannerMenuComponent = showSwitchScannerMenuComponent;
            this.supportsMock = supportsMock;
        }
    }

    public class ApplicationAttributes : ISerializable, IDeserializable<ApplicationAttributes> {

        public string serverIp { get; set; }
        public int selectedLanguage { get; set; }
        public bool didShowRatingScreenInCurrentContext { get; set; }
        public bool didChooseBagsInCurrentOrder { get; set; }
        public bool shouldSkipOrderLookup { get; set; }
        public bool isMock { get; set; }

        /// <summary>
        /// Writes the six fields in a fixed order and type; Deserialize must match both, for
        /// example reading selectedLanguage back as an int.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags) {
            serializer.WriteString(serverIp);
            serializer.WriteInt(selectedLanguage);
            serializer.WriteBoolean(didShowRatingScreenInCurrentContext);
            serializer.WriteBoolean(didChooseBagsInCurrentOrder);
            serializer.WriteBoolean(shouldSkipOrderLookup);
            serializer.WriteBoolean(isMock);
        }

        /// <summary>
        /// Reads in the same order as Serialize.
        /// </summary>
        public void Deserialize(IDeserializer deserializer) {
            serverIp = deserializer.ReadString();
            selectedLanguage = deserializer.ReadInt();
            didShowRatingScreenInCurrentContext = deserializer.ReadBoolean();
            didChooseBagsInCurrentOrder = deserializer.ReadBoolean();
            shouldSkipOrderLookup = deserializer.ReadBoolean();
            isMock = deserializer.ReadBoolean();
        }


    } 
}
