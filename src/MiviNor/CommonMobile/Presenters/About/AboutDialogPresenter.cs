using System;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using System.Collections.Generic;
using MiviNor.Data;

namespace MiviNor.CommonMobile.Presenters.About
{
    public class AboutDialogPresenter
    {
        public Model CreateModel(AboutViewModel desktopModel)
        {
            return new Model(desktopModel)
            {
                CopyrightText = desktopModel.BuildInformation + (desktopModel.IsServerInfoVisible ? " " + desktopModel.ServerTypeInformation : "") + Environment.NewLine +
                                Resource.ApplicationCopyrightMessage + Environment.NewLine + Resource.PatentsPending,
                ReviewPolicies = new List<ITextFormat>()
                {
                    new TextFormat(Resource.ReviewOurTermsAndPolicy1 + " "),
                    new HyperLinkFormat(Resource.ReviewOurTermsAndPolicy2, desktopModel.TermsOfUseCommand.Execute),
                    new TextFormat(" " + Resource.ReviewOurTermsAndPolicy3 + " "),
                    new HyperLinkFormat(Resource.ReviewOurTermsAndPolicy4, desktopModel.PrivacyPolicyCommand.Execute),
                    new TextFormat(" " + Resource.ReviewOurTermsAndPolicy5)
                }
            };
        }

        public class Model
        {
            public AboutViewModel DalViewModel { get; }

            /// <summary>
            /// The setters are internal, so only code in this assembly, such as CreateModel, fills
            /// these in.
            /// </summary>
            public string CopyrightText { get; internal set; }
            public IList<ITextFormat> ReviewPolicies { get; internal set; }

            public Model(AboutViewModel dalViewModel)
            {
                DalViewModel = dalViewModel;
            }
        }
    }
}
