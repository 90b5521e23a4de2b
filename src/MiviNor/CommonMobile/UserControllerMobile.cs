using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.CommonMobile
{
	/// <summary>
	/// Mobile user controller; registered as a singleton so that it also serves as the
	/// application's UserController.
	/// </summary>
	public class UserControllerMobile : UserController
	{
		public UserControllerMobile(IApplicationContext context) : base(context)
		{
		}
	}
}
