/*
 * An application exception that carries a numeric code, a severity level and display texts, along
 * with a catalogue of code constants. Each public constructor fills the raw fields from a response
 * header, explicit arguments or serialization data, then calls init. init replaces message and
 * description with the localized Title_ and Description_ entries for the code when they exist, and
 * resolves button texts for Approve and Password levels only. A translation counts as found when
 * the lookup result differs from its key. Both texts then pass through the cart types
 * configuration, which must be resolvable whenever an exception is built.
 */
using System;
using System.Runtime.Serialization;

namespace Shared
{
    public class SmartException : Exception
    {
        /// <summary>
        /// These values go into code and are appended to the Title_, Description_, okBtn_ and
        /// cancelBtn_ keys built in initializeMessage and setOkCancelTexts, so each code can have
        /// its own translations.
        /// </summary>
        public const int ItemLockedForSaleExcpetionCode = 101;

        public const int ItemNotFoundExceptionCode = 102;

        public const int MaxSamplesPerItemExcpetionCode = 103;

        public const int NoSamplesExcpetionCode = 104;

        public const int QuantityLimitExcpetionCode = 105;

        public const int SampleNotFoundExcpetionCode = 106;

        public const int WeightItemZeroPriceExcpetionCode = 107;

        public const int ZeroPriceExcpetionCode = 108;

        public const int PriceNotFoundExcpetionCode = 109;

        public const int NetCouponExcpetionCode = 110;

        public const int CorruptBarcodeExcpetionCode = 111;

        public const int ZeroItemIdentifierExceptionCode = 112;

        public const int DepositItemExceptionCode = 113;

        public const int ItemExpiredExceptionCode = 114;

        public const int ItemTooBigexception = 115;

        public const int WrongBarcodeScannedExceptionCode = 116;

        public const int LinkedItemExceptionCode = 118;

        public const int ItemErrorsExceptionCode = 119;

        public const int ItemOverweightExceptionCode = 120;

        public const int OrderModificationExcpetionCode = 201;

        public const int OrderNotFoundExcpetionCode = 202;

        public const int AdminServiceInactiveExceptionCode = 203;

        public const int OrderPushedExcpetionCode = 204;

        public const int OperationNotAllowedExcpetionCode = 205;

        public const int UnapprovedInterventionExcpetionCode = 206;

        public const int OrderingInactiveExceptionCode = 207;

        public const int CartAlreadyExistsExceptionCode = 208;

        public const int OrderWithoutCartExceptionCode = 209;

        public const int OrderNumOfCartsExceedsTheMaximum = 210;

        public const int CartNotExistsOnOrder = 211;

        public const int OrderNotYetValidated = 212;

        public const int OrderValidationDataMissingExceptionCode = 213;

        public const int OrderCannotBePushedExceptionCode = 214;

        public const int ReasonRequiredExceptionCode = 215;

        public const int OrderNotPaidExceptionCode = 216;

        public const int OrderHasNoItemsExceptionCode = 217;

        public const int OrderAlreadyInProcessExceptionCode = 218;

        public const int OrderWasAlreadyPayedExceptionCode = 219;

        public const int OrderUnlockFailedException = 220;

        public const int OrderWeightCloseToLimit = 221;

        public const int OrderNotOperativeExceptionCode = 222;

        public const int OrderCannotBePostExceptionCode = 223;

        public const int ReasonNotFoundExceptionCode = 224;

        public const int CartNotFoundExceptionCode = 301;

        public const int NotAWaveCodeExceptionCode = 302;

        public const int RetailerNotFoundExceptionCode = 303;

        public const int SmartBoxNotFoundExceptionCode = 304;

        public const int StoreNotFoundExceptionCode = 305;

        public const int WaveNotReachableExceptionCode = 306;

        public const int WrongStoreExceptionCode = 307;

        public const int ScaleUnstableExceptionCode = 308;

        public const int PostOrderToStoreExceptionCode = 309;

        public const int NumberOfValidationsExceedsExceptionCode = 310;

        public const int DepartmentNotFoundExceptionCode = 311;

        public const int ScaleOverWeightExceptionCode = 312;

        public const int CartTypeIsMissingExceptionCode = 313;

        public const int MultipleCartCombinationExceptionCode = 314;

        public const int CartZeroWeightExceptioncode = 315;

        public const int CartWasNotPlacedOnScaleExceptionCode = 316;

        public const int ScaleUnreachableExceptionCode = 317;

        public const int InalidCartBarcodeExceptionCode = 318;

        public const int WaveAlreadyExistsExceptionCode = 319;

        public const int StationNotFoundExceptionCode = 320;

        public const int InvalidStationBarcodeExceptionCode = 321;

        public const int StationNotReachableExceptionCode = 322;

        public const int BlockedAppUserExceptionCode = 401;

        public const int CustomerNotFoundExceptionCode = 402;

        public const int IncompatibleClientVersionExceptionCode = 403;

        public const int RoleHasNoMenuExceptionCode = 404;

        public const int RoleNotFoundExceptionCode = 405;

        public const int SmartSessionExceptionCode = 406;

        public const int UserHasNoMenuExceptionCode = 407;

        public const int UserNotFoundExceptionCode = 408;

        public const int EmailAddressRequiredExceptionCode = 409;

        public const int IncompitbleEulaVersion = 410;

        public const int UserAlreadyExistsExceptionCode = 411;

        public const int MemberNotFoundExceptionCode = 412;

        public const int BlockedShopperExceptionCode = 413;

        public const int UserExpiredExceptionCode = 414;

        public const int UserDisabledExceptionCode = 415;

        public const int UserHasNoAuthorityExceptionCode = 416;

        public const int DeviceNotFoundExceptionCode = 601;

        public const int NoFreeDeviceExceptionCode = 602;

        public const int CradleNotFoundExceptionCode = 603;

        public const int WallNotFoundException = 604;

        public const int WallAlreadyRegisteredException = 605;

        public const int CradleNotRegisteredExceptionCode = 606;

        public const int WallHasCradlesExceptionCode = 607;

        public const int NetworkExceptionCode = 701;

        public const int EstimatorFailedExceptionCode = 702;

        public const int InvalidDataExceptionCode = 703;

        public const int InceptionImageValidatorExceptionCode = 704;

        public const int BayesianNetworkGuesserExceptionCode = 705;

        public const int RecommenderJobFailedExceptionCode = 706;

        public const int ShoppingPatternsJobFailedExceptionCode = 707;

        public const int ShoppingPatternsValidationExceptionCode = 708;

        public const int UnknownExceptionCode = 999;

        public const int PriceNotFoundExceptionCode = 901;

        public const int BasketCalculationExceptionCode = 901;

        public const int AdviceNoteAlreadySentExceptionCode = 902;

        public const int MetroInvoiceNotFoundExceptionCode = 903;

        public const int CustomerBlockedExceptionCode = 904;

        public const int MetroServiceItemValidationExceptionCode = 905;

        public const int AlcoholicItemRestrictionExceptionCode = 906;

        public const int ReverseTaxCustomerExceptionCode = 907;

        public const int MemberIsNotRegisteredExceptionCode = 908;

        public const int DailyBlockedCustomerExceptionCode = 909;

        public const int ConnectorDisabledExceptionCode = 910;

        public const int NoConnectorFoundExceptionCode = 911;

        public const int MarsConnectionErrorExceptionCode = 912;

        public const int InvoiceSubmitionRequestExceptionCode = 1011;

        public const int ItemErrorDtoErrorTitleExceptionCode = 93001;

        public const int HistoryNetworkExceptionCode = 10002;

        public const int ScanItemsOfflineExceptionCode = 10003;

        public const int WifiAvailableExceptionCode = 10004;

        public const int WaveRebootedSuccessExceptionCode = 20002;

        public const int WaveScaleResetSuccessSExceptionCode = 20003;

        public const int AdminEnterPasswordExceptionCode = 30001;

        public const int AdminWrongPasswordExceptionCode = 30002;

        public const int AllItemsReScannedSuccessExceptionCode = 30003;

        public const int ItemAlreadyScannedExceptionCode = 30004;

        public const int AdminItemNotFoundExcpetionCode = 30005;

        public const int AdminGoBackExcpetionCode = 30006;

        public const int MissingOverrideValidationReasonExceptionCode = 30007;

        public const int HijackWithNoItemsExceptionCode = 30008;

        public const int LastCartExceptionCode = 30009;

        public const int RemoveCartExceptionCode = 30010;

        public const int RemoveAllCartsExceptionCode = 30011;

        public const int OrderWithoutCartEditModeExceptionCode = 30012;

        public const int NewOrderExceptionCode = 40001;

        public const int OrderPushedSuccessExceptionCode = 40002;

        public const int OrderResponseWarningExceptionCode = 40004;

        public const int OrderResponseErrorExceptionCode = 40005;

        public const int OrderRecoveryExceptionCode = 40006;

        public const int AdminOrderRecoveryConfirmExceptionCode = 40007;

        public const int OrderLiveExceptionCode = 40008;

        public const int UserOrderRecoveryConfirmExceptionCode = 40009;

        public const int GoBackFromSplittingOrderExceptionCode = 40010;

        public const int OrderNotYetPaidExceptionCode = 40011;

        public const int OrderUnlockExcpetionCode = 40012;

        public const int OrderUnlockedExcpetionCode = 40013;

        public const int RePostOrderExcpetionCode = 40014;

        public const int CreditCardTypeNotSelectedExceptionCode = 50001;

        public const int CreditCardNumberNotFilledExceptionCode = 50002;

        public const int CreditCardNumberInvalidExceptionCode = 50003;

        public const int CreditCardNumberInvalidExpDateExceptionCode = 50004;

        public const int CreditCardCvvNotFilledExceptionCode = 50005;

        public const int CreditCardCvvInvalidExceptionCode = 50006;

        public const int DigitalWalletPaymentFailedExceptionCode = 50007;

        public const int OTHPaymentFailedExceptionCode = 50008;

        public const int NoHistoricalOrdersExceptionCode = 60001;

        public const int HistoryInvoiceNotFoundExceptionCode = 60002;

        public const int InvoiceDownloadFailedExceptionCode = 60003;

        public const int CameraPermissionRequiredExceptionCode = 70001;

        public const int GeneralErrorExceptionCode = 80001;

        public const int GenralJsonSerializtionExceptionCode = 80002;

        public const int GenralNullReferenceExceptionCode = 80003;

        public const int UserNotAuthorizedSmartExceptionCode = 80401;

        public const int ServiceNotFoundExceptopnCode = 80404;

        public const int ServiceNotAcceptableExceptopnCode = 80406;

        public const int CouponIsScannedExceptionCode = 90001;

        public const int MemberNotRegisteredExceptionCode = 90002;

        public const int RetailerAppDeepLinkExceptionCode = 99401;

        public const int DemoOfflineOperationIsNotAllowedExceptionCode = 91001;

        public const int SamplingIlleagelWeightExceptionCode = 99901;

        public const int SamplingNoWeightExceptionCode = 99902;

        public const int SamplingWaveNotFoundExceptionCode = 99903;

        public const int SamplingHasOutliersExceptionCode = 99904;

        public const int DeviceRegisteredSuccesfullExceptopnCode = 99801;

        public const int ZebraServerUnSupportedHttpMethodException = 91400;

        public const int ZebraServerUnsupportedPostRequestException = 91401;

        public const int ZebraServerServiceNotFoundExceptionResponse = 91404;

        public const int ZebraServerJsonException = 91415;

        public const int ZebraServerInternalException = 91500;

        public const int CradleAlreadyUnlockedExceptioCnode = 91201;

        public const int UpdateIsAlreadyRunningExceptioCnode = 91202;

        public const int UpdateNotAvailableExceptioCnode = 91203;

        public const int SoundAlreadyPlayingExceptionCode = 91204;

        /// <summary>
        /// Decides whether setOkCancelTexts resolves the button texts; only Approve and Password
        /// do.
        /// </summary>
        public ExceptionLevel level { get; set; }

        /// <summary>
        /// Used to form the localization keys; for example, code 202 gives Title_202 and
        /// Description_202.
        /// </summary>
        public int code { get; set; }

        public string message { get; set; }

        public string description { get; set; }

        public string okText { get; set; }

        /// <summary>
        /// The setter stores the localized form in okText, so reading okKey back returns the
        /// translated text, not the key that was passed in.
        /// </summary>
        public string okKey
        {
            get
            {
                return okText;
            }
            set
            {
                okText = LanguageUtils.LocalizedString(value);
            }
        }

        public string cancelText { get; set; }

        /// <summary>
        /// Does not call init, so subclasses start with unlocalized defaults and can call
        /// initializeMessage and setOkCancelTexts themselves.
        /// </summary>
        protected SmartException()
        {
        }

        public SmartException(BaseResponse response)
        {
            var header = response.header;
            // header.code must have a value, because Nullable.Value throws
            // InvalidOperationException otherwise. A missing level becomes Error.
            code = header.code.Value;
            level = header.level ?? ExceptionLevel.Error;
            message = header.message;
            description = header.description;
            init();
        }

        public SmartException(int code, ExceptionLevel level, string okKey = null, string cancelKey = null)
        {
            this.code = code;
            this.level = level;
            // The keys are stored unlocalized here. setOkCancelTexts translates them only for
            // Approve and Password, so for other levels okText and cancelText keep the keys as
            // given.
            okText = okKey;
            cancelText = cancelKey;
            init();
        }

        /// <summary>
        /// Reads level, code, message and description from the serialization data under those
        /// names; the SerializationInfo getters throw if an entry is missing.
        /// </summary>
        public SmartException(SerializationInfo info, StreamingContext context)
        {
            level = (ExceptionLevel)info.GetValue("level", typeof(ExceptionLevel));
            code = info.GetInt32("code");
            message = info.GetString("message");
            description = info.GetString("description");
            init();
        }

        /// <summary>
        /// Message texts are resolved before button texts. Both steps read code and level, so those
        /// must be set before init runs.
        /// </summary>
        private void init()
        {
            initializeMessage();
            setOkCancelTexts();
        }

        protected void initializeMessage()
        {
            // The incoming message is kept as the fallback and as the test of whether a
            // translation replaced it.
            var message = this.message;
            var text = "Title_" + code;
            this.message = LanguageUtils.LocalizedString(text);
            // The lookup returned its key unchanged, so there is no translation. The incoming
            // message is kept, or the key itself when that message is null. Example: code 30002
            // with no entry and no message leaves message as Title_30002.
            if (this.message == text)
            {
                this.message = message ?? text;
            }

            var description = this.description;
            var text2 = "Description_" + code;
            this.description = LanguageUtils.LocalizedString(text2);
            if (this.description == text2)
            {
                // A missing description translation keeps the incoming description only when the
                // message is also still the incoming one. Example: with server message M and
                // description D, a translated Title_202 and an untranslated Description_202 give
                // the translated title and an empty description. With neither translated, the
                // result is M and D. A null incoming message also ends with an empty description,
                // since message then holds the key.
                if (this.message == message)
                {
                    this.description = description ?? "";
                }
                else
                {
                    this.description = "";
                }
            }

            // Applied last, to the final texts, whichever source they came from. The resolved
            // instance is used without a null check.
            var cartTypesConfiguration = SmartResolver.GetInstance<ICartTypesConfiguration>();
            this.message = cartTypesConfiguration.ParseCartTypeText(this.message);
            this.description = cartTypesConfiguration.ParseCartTypeText(this.description);
        }

        protected void setOkCancelTexts()
        {
            // For other levels, okText and cancelText stay as the constructor set them.
            if (level != ExceptionLevel.Approve && level != ExceptionLevel.Password)
            {
                return;
            }

            // An explicit ok key takes precedence over okBtn_ plus code, and if that key has no
            // translation, the generic okBtn entry is used. Example: code 30001 with no key tries
            // okBtn_30001, then okBtn.
            var text = string.IsNullOrEmpty(okText) ? "okBtn_" + code : okText;
            okText = LanguageUtils.LocalizedString(text);
            if (okText == text)
            {
                okText = LanguageUtils.LocalizedString("okBtn");
            }

            // Cancel follows the same scheme, with cancelBtn_ plus code and the generic cancel
            // entry as fallback.
            var text2 = string.IsNullOrEmpty(cancelText) ? "cancelBtn_" + code : cancelText;
            cancelText = LanguageUtils.LocalizedString(text2);
            if (cancelText == text2)
            {
                cancelText = LanguageUtils.LocalizedString("cancel");
            }
        }
    }
}
