/*
 * Specializes the shared search controller for mobile by keeping the IoC container it is given.
 * ServiceWrapper builds one during service setup and registers it in both the container and the
 * application context.
 */
using System.ComponentModel.Composition.Hosting;
using TinyIoC;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.CommonMobile
{
	public class SearchControllerMobile : SearchController
	{
		private readonly IIocContainer _iocContainer;
		IWorkflowAggregator WorkflowAggregator => _iocContainer.Resolve<IWorkflowAggregator>();

		public SearchControllerMobile(IApplicationContext context, CompositionContainer container, IIocContainer iocContainer) : base(context, container)
		{
			_iocContainer = iocContainer;
		}
	}
}
