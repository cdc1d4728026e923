/*
 * Holds the list of supported cart types. It resolves a scan-instruction resource name, or the
 * instruction text for a key, from either an active SmartOrder or a nullable cart type.
 * ParseCartTypeText transforms a given text.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared {
	public interface ICartTypesConfiguration {
			List<CartType> SupportedCartTypes { get; set; }
			string getScanInstructionResourceCartType(SmartOrder activeOrder);
			/// <summary>
			/// The nullable CartType overloads let callers ask without having an order in hand.
			/// </summary>
			string getScanInstructionResourceCartType(CartType? cartType);
			string GetScanInstructionText(SmartOrder activeOrder, string key);
			string GetScanInstructionText(CartType? cartType, string key);
			string ParseCartTypeText(string text);
	}
}
