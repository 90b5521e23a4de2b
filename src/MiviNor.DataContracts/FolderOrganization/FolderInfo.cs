/*
 * Describes one folder for transfer: its id, name, parent folder id and collapsed state, plus who
 * created and last modified it and when.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FolderOrganization;

namespace MiviNor.DataContracts.FolderOrganization
{
	[DataContract (Namespace = "MiviNor.DataContracts.FolderOrganization")]
	public class FolderInfo : IFolderInfo
	{
		[DataMember]
		public int FolderId
		{
			get;
			set;
		}

		[DataMember]
		public string Name 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Folders form a hierarchy only through this id; no list of children is carried.
		/// </summary>
		[DataMember]
		public int ParentFolderId
		{ 
			get;
			set;
		}

		[DataMember]
		public bool IsCollapsed 
		{
			get; 
			set;
		}

		[DataMember]
		public string CreatedBy 
		{ 
			get;
			set;
		}

		[DataMember]
		public DateTime DateCreated 
		{ 
			get;
			set;
		}

		[DataMember]
		public string ModifiedBy 
		{
			get;
			set;
		}

		[DataMember]
		public DateTime DateModified 
		{ 
			get; 
			set; 
		}
	}
}
