/*
 * Builds localized scan instructions and fills their {cartType} placeholder with a cart word that
 * matches the active order. The word comes from the order's first cart. When the order has no
 * carts, it comes from the configured cart types instead, as a combined cart and basket phrase if
 * more than one type is configured. Each public overload reduces an order or a cart type to a
 * resource key and funnels into the private string overload, which localizes the text and
 * substitutes the placeholder.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public class CartTypesConfiguration : ICartTypesConfiguration
    {
        readonly string cartTypePlaceHolder = "{cartType}";
        readonly string cartKey = "cart";
        readonly string basketKey = "basket";
        readonly string multiTypeKey = "multi_cart_types";

        private IApplicationLifecycleManager applicationLifecycleManager;
        private ITransactionLifecycleManager transactionLifecycleManager;

        public CartTypesConfiguration() {
            applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        }

        private List<CartType> _supportedCartTypes;

        /// <summary>
        /// The list is copied from the app configuration on first read and then cached. Trolley is
        /// added whenever the held list is empty, including a list given to the setter, so the
        /// getter never returns an empty list. Assigning null makes the next read reload from
        /// configuration.
        /// </summary>
        public List<CartType> SupportedCartTypes
        {
            get
            {
                if (_supportedCartTypes == null)
                {
                    _supportedCartTypes = new List<CartType>(applicationLifecycleManager.GetAppConfiguration().generalConfiguration.retailerCartTypes);
                }
                if (_supportedCartTypes.Count == 0)
                {
                    _supportedCartTypes.Add(CartType.Trolley);
                }
                return _supportedCartTypes;
            }
            set
            {
                _supportedCartTypes = value;
            }
        }

        public string getScanInstructionResourceCartType(SmartOrder activeOrder)
        {
            // Takes the first cart's type, or Trolley when that type is null. A null order, a null
            // cart list or no carts leaves cartType null. Example: no carts with supported types
            // Trolley and Basket returns the multi-type key, while Basket alone returns the basket
            // key.
            CartType? cartType = activeOrder?.carts?.Count > 0 ? activeOrder?.carts[0].type ?? CartType.Trolley : (CartType?)null;
            if (cartType == null)
            {
                List<CartType> cartTypes = SupportedCartTypes;
                if (cartTypes.Count > 1)
                {
                    // if there are more than one cart, we'll display the multiple cart types message
                    return multiTypeKey;
                }
                cartType = cartTypes[0];
            }
            return getScanInstructionResourceCartType(cartType);
        }

        public string getScanInstructionResourceCartType(CartType? cartType)
        {
            if (cartType != null)
            {
                // Only Basket maps to its own key; every other type, Trolley included, uses the
                // cart key.
                return cartType == CartType.Basket ? basketKey : cartKey;
            }
            return cartKey;
        }

        public string GetScanInstructionText(SmartOrder activeOrder, string key)
        {
            var cartType = getScanInstructionResourceCartType(activeOrder);

            return GetScanInstructionText(cartType, key);
        }

        public string GetScanInstructionText(CartType? cartType, string key)
        {
            var cartTypeKey = getScanInstructionResourceCartType(cartType);

            return GetScanInstructionText(cartTypeKey, key);
        }

        public string ParseCartTypeText(string instructionText)
        {
            // set cart type in message if needed
            if (instructionText.Contains(cartTypePlaceHolder))
            {
                // The instruction text itself is passed where a resource key is normally given, so
                // it goes through LocalizedString before the placeholder is replaced.
                var cartTypeKey = getScanInstructionResourceCartType(transactionLifecycleManager.GetSmartOrder());
                return GetScanInstructionText(cartTypeKey, instructionText);
            }

            return instructionText;
        }

        private string GetScanInstructionText(String cartTypeKey, string key)
        {
            var scanInstructionText = LanguageUtils.LocalizedString(key);
            var index = scanInstructionText.IndexOf('{');

            string cartType;
            if (cartTypeKey == multiTypeKey)
            {
                // if user has multi cart types, display a combined message like: "Please Scan any Cart/Basket"
                var prefix = getPrefix(scanInstructionText);
                var postfix = getPostfix(scanInstructionText);

                var cartMessage = LanguageUtils.LocalizedString(cartKey) + postfix;
                var basketMessage = prefix + LanguageUtils.LocalizedString(basketKey);

                cartType = cartMessage + " / " + basketMessage;
            }
            else
            {
                cartType = LanguageUtils.LocalizedString(cartTypeKey);
            }

            // A placeholder at index 0 keeps the localized capitalization. Any other position,
            // including no '{' at all, lowercases the whole replacement.
            if (index != 0)
            {
                // When the word is not at first position, lower case for proper grammatical tense
                cartType = cartType.ToLower();
            }

            return scanInstructionText.Replace(cartTypePlaceHolder, cartType);
        }

        /// <summary>
        /// Collects the non-space characters immediately before the first '{', stopping at a space
        /// or at the start of the string.
        /// </summary>
        private string getPrefix(String input)
        {
            var index = input.IndexOf('{');
            if (index == 0)
            {
                return "";
            }

            var i = index - 1;
            var result = "";
            bool empty = false;

            while (i >= 0 && !empty)
            {
                var c = input[i];
                // if space is found the sentence is done
                empty = c == ' ';
                if (!empty)
                {
                    result = c + result;
                }

                i--;
            }

            return result;
        }

        /// <summary>
        /// Collects the non-space characters immediately after the first '}', stopping at a space
        /// or at the end of the string.
        /// </summary>
        private string getPostfix(String input)
        {
            var index = input.IndexOf('}') + 1; // skip '}' char

            var result = "";
            bool empty = false;

            for (var i = index; i < input.Length && !empty; i++)
            {
                var c = input[i];
                // if space is found the sentence is done
                empty = c == ' ';
                if (!empty)
                {
                    result = result + c;
                }
            }

            return result;
        }
    }
}
