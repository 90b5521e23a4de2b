/*
 * Controller whose constructor and Initialize override both have empty bodies, so creating or
 * initializing it does nothing.
 */
using System;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class FeatureController : ControllerBase
    {
        public FeatureController()
        {
        }


        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }
    }
}
