/*
 * Supplies WelviTec's fixed configuration: server addresses for production, UAT, QA and
 * development, the product image bucket, a single shekel currency, bag support, Hebrew and English
 * languages, a country currency code and the EULA document name.
 */
namespace com.mivalin.ext.WelviTec.core
{
    using Shared;
    
    public sealed class WelviTecConfigurationFlag : ConfigurationFlagBase
    {
        public override string ServerIp()
        {
            return "https://welvitec.mivalin.example";
        }

        public override string UAT_IP()
        {
            return "https://welvitecuat.mivalin.example";
        }

        public override string QA_IP()
        {
            // QA has no address of its own and shares the UAT server.
            return UAT_IP();
        }

        public override string Dev_Ip()
        {
            return "https://dev.mivalin.example:44018";
        }

        public override string ImagesBucket()
        {
            return "https://storage.googleapis.com/product-images-eu-west1/items/welvitec/";
        }

        public override Currency[] CultureInfoList()
        {
            Currency israel = new Currency("he-IL", "₪", "ILS");
            return new Currency[] { israel };
        }

        public override bool HasBags()
        {
            return true;
        }

        public override Language[] LanguagesShort()
        {
            Language english = new Language("en", "English", "English");
            Language hebrow = new Language("he", "Hebrew", "עברית");
            // Hebrew is listed first, ahead of English.
            return new Language[] { hebrow, english};
        }

        public override string CountryCurrencyCode()
        {
            return "376";
        }

        public override string getEulaUrl(string language)
        {
            // Passes a fixed document name to the base; only the language comes from the caller.
            return base.getEulaUrl("eula-welvitec", language);
        }
    }
}
