/*
 * Fetches the department list with an argument-less search request and returns the converted
 * departments. Initialize only takes the callback, but it also resolves the endpoint, so it must
 * precede Execute.
 */
using Shared;
using Shared.MivaLin.Contracts.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
	public class GetDepartmentsServiceAgent : SmartResponseServiceAgentBase<DepartmentSearchResponse>, IGetDepartmentsServiceAgent
	{
		private Action<List<Department>> callbackAction;
		private string url;

		public void Initialize(Action<List<Department>> callbackAction)
		{
			this.callbackAction = callbackAction;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDepartmentsSearchResult();
		}

		public async Task Execute()
		{
			// No constructor arguments are passed, so nothing in this agent's state shapes the
			// search.
			DepartmentSearchRequest request = new DepartmentSearchRequest();
			HttpClientParameters parameters = new HttpClientParameters(url, request);
			await GeneralAsyncLoad<DepartmentSearchResponse>(parameters, callback);
		}

		private void callback(DepartmentSearchResponse response)
		{
			var departments = response.departments;
			// The list is converted as a whole before it is handed to the callback.
			var convertedDepartments = new DepartmentConverter().Convert(departments);

			callbackAction?.Invoke(convertedDepartments);
		}
	}
}
