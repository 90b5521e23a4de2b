/*
 * Contract for a send dialog model: email and comment input, error text, send enablement, contact
 * suggestions, a loading task, and invite, send and cancel actions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
	public interface ISendToModel : INotifyPropertyChanged, IViewModelBase
	{
		string Title { get; }
		string Email { get; set; }
		string Comment { get; set; }
		string Error { get; }
		bool IsSendEnabled { get; }
		bool IsInviteVisible { get; }
		string LoadingMessage { get; }
		Task LoadingTask { get; }
		void InviteUser();
		/// <summary>
		/// The bool result reports the outcome of the send.
		/// </summary>
		Task<bool> Send();
		void Cancel();
		List<string> ContactsSource { get; }
	}
}
