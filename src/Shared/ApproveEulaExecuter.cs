/*
 * Shows the EULA popup and, if the user confirms, runs an approve-EULA action handler for the
 * given customer through the supplied executor. The completion handler gets false on a decline. It
 * gets true only after the approval returns Success; any other approval outcome never calls it.
 */
using System;
using System.Linq;

namespace Shared
{
	public class ApproveEulaExecuter
	{
		public void Execute(
			string customerId,
			Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync,
			Action<bool> completionHandler)
		{
			SmartPopup.Instance.ShowEula(true, UpdateEulaLanguageBtn, (bool confirm) =>
			{
				if (confirm)
				{
					executeApproveEulaActionHandler(customerId, executeActionHandlerAsync, () =>
					{
						completionHandler(true);
					});
				}
				else
				{
					completionHandler(false);
				}
			});
		}

		private void executeApproveEulaActionHandler(
			String customerId,
			Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync,
			Action successCallback)
		{
			var approveEulaActionHandler = SmartResolver.GetInstance<IApproveEulaActionHandler>();
			approveEulaActionHandler.initialize(customerId);
			executeActionHandlerAsync(approveEulaActionHandler, true, (ActionHandlerOutcome outcome) =>
			{
				if (outcome == ActionHandlerOutcome.Success)
				{
					successCallback();
				}
			});
		}
		private void UpdateEulaLanguageBtn()
		{
			var config = SmartResolver.GetInstance<IConfigurationFlag>();
			var languages = config.LanguagesShort();

			var currentLanguage = LanguageUtils.GetLanguage();
			// Toggles between the first and last configured languages. With languages en and he,
			// current he sets en and current en sets he. With a single language the setting stays
			// the same.
			var languageToSet = currentLanguage.code != languages.First().code ? languages.First().code : languages.Last().code;
			LanguageUtils.SetLanguage(languageToSet);
		}
	}
}
