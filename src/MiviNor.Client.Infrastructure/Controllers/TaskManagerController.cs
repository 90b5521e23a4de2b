/*
 * Keeps the app's download and export tasks in a thread-safe in-memory list and pushes completed,
 * in-progress and faulty counts to the activity whenever a task changes. Finished downloads are
 * written as lines in a tab-separated cache file in the user base directory. GetFileRecords
 * rebuilds tasks from that file, and GetTasksList merges them with the live list. A timer polls
 * the server for the user's tasks: the first tick adds or updates every server task, and later
 * ticks refresh them only while one is busy. StopServerTasksTimer uses the timer created by
 * StartServerTasksTimer and resets the first-fetch flag.
 */
using System;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Client.Infrastructure.View_Models.Tasks;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using static MiviNor.CommonMobile.Logger;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MiviNor.Client.Infrastructure.Controllers
{
	public class TaskManagerController : ITaskManagerActions
	{
		/// <summary>
		/// Name of the cache file. Each line holds the file path, JSON file info and the task type
		/// name, plus extra JSON for export jobs and server tasks.
		/// </summary>
		private const string TaskCacheFile = "MobileDownloadsCache";
		/// <summary>
		/// Field delimiter in cache lines. Cache lookups compare the text before its first
		/// occurrence against a file path.
		/// </summary>
		private const string Separator = "\t";
		private const string WarningsAsTextName = "WarningsAsText";
		/// <summary>
		/// Serializes every read and rewrite of the cache file done through ModifyTaskCache.
		/// </summary>
		private readonly Object _lock = new Object();
		private readonly ListThreadSafe<TaskBase> _tasks;
		private readonly IApplicationContext _applicationContext;
		private readonly IActivity _activity;
		private TaskManagerViewModel _taskManagerViewModel;
		private Timer _timer;
		/// <summary>
		/// Poll period in milliseconds, so the server is queried every 30 seconds.
		/// </summary>
		private readonly int TIMER_INTERVAL = 30000;
		/// <summary>
		/// False until the first successful GetUserTasks call. Decides whether a tick does the full
		/// merge or only refreshes busy server tasks.
		/// </summary>
		private bool _alreadyFetchedUserTasksForTheFirstTime;

		public TaskManagerController(IApplicationContext context)
		{
			_applicationContext = context;
			_activity = _applicationContext.GetControllerActivity();
			_tasks = new ListThreadSafe<TaskBase>();
		}

		public int GetTasksCount() => _tasks.Count;

		public ListThreadSafe<TaskBase> GetTasksList()
		{
			// Cache entries on disk can describe tasks that are not in the live list, for example
			// after a restart.
			var untrackedTasks = GetFileRecords();
			if (untrackedTasks?.Count > 0)
			{
				// Merging works on a copy, so the live list is left unchanged. When the cache is
				// empty, the live list itself is returned.
				var result = new ListThreadSafe<TaskBase>(_tasks);
				foreach (var saved in untrackedTasks)
				{
					// A record whose file path already belongs to a live task is skipped, so the
					// same file never appears twice.
					if (result.Exists((current) => current.DownloadedFileInfo?.FilePath == saved.DownloadedFileInfo.FilePath))
						continue;

					// A record with TaskId 0 never matches a live task. For example, a live
					// ServerTask with id 7 and no file gets the file info of a cached record with
					// id 7 instead of a second entry.
					var sameTask = saved.TaskId != 0 ? result.FirstOrDefault(x => x.TaskId == saved.TaskId) : null;

					if (sameTask != null)
						((ServerTask) sameTask).SetFileInfo(saved.DownloadedFileInfo);
					else
						result.Add(saved);
				}

				return result;
			}
			return _tasks;
		}

		public TaskManagerViewModel GetTaskManagerViewModel()
		{
			if (_taskManagerViewModel == null)
				_taskManagerViewModel = new TaskManagerViewModel(_applicationContext);

			// Initialize runs on every call, including when the existing view model is reused.
			_taskManagerViewModel.Initialize();
			return _taskManagerViewModel;
		}

		/// <summary>
		/// A due time of 0 makes the first poll run at once, then every TIMER_INTERVAL.
		/// </summary>
		public void StartServerTasksTimer() => _timer = new Timer(UpdateUserTasks, null, 0, TIMER_INTERVAL);

		public void StopServerTasksTimer()
		{
		    // Passing -1 for both values disables the timer without disposing it. Clearing the
		    // flag makes the next start do a full fetch again.
		    _timer.Change(-1, -1);
		    _alreadyFetchedUserTasksForTheFirstTime = false;
		}

		public void AddTask(TaskBase taskToBeAdded, bool showDownloadInfo = true)
		{
			if (taskToBeAdded != null)
			{
				_tasks.Add(taskToBeAdded);
				if (showDownloadInfo)
				{
					// Counters are refreshed here only when showDownloadInfo is true. Server tasks
					// added by polling pass false and get one batched count update afterwards.
					_activity.ApplicationActions.SetNumberOfInProgressTasks(GetInProgressTasks());
					_activity.ApplicationActions.ShowDownloadButtonHelp(ClientLocalizableResources.Resource.DownloadProgress);
				}
				// The subscription drives count updates and cache saves. RemoveTask and CancelTask
				// undo it through UnsubscribeProperty.
				taskToBeAdded.PropertyChanged += TaskPropertyChanged;
			}
		}

		public void RemoveAllTasks(bool updateTaskOnServer = false)
		{
			foreach (var task in _tasks)
				RemoveTask(task, updateTaskOnServer);
		}

		public bool RemoveTask(TaskBase taskToBeRemoved, bool updateTaskOnServer = true)
		{
			if (taskToBeRemoved != null)
			{
				// A server task loses its cache record and file whenever it has file info. Other
				// tasks lose theirs only when they are not running, so a busy download's record is
				// kept.
				if (taskToBeRemoved is ServerTask)
				{
					if (taskToBeRemoved.DownloadedFileInfo != null)
						DeleteFileRecord(taskToBeRemoved);
				}
				else if (!taskToBeRemoved.IsBusy)
					DeleteFileRecord(taskToBeRemoved);

				if (taskToBeRemoved.IsBusy)
					taskToBeRemoved.Cancel();

				// Only tasks with a positive server id are reported back to the server.
				if (updateTaskOnServer && taskToBeRemoved.TaskId > 0)
				{
					var client = _applicationContext.Get<IToolSelectionClient>();
					client.UpdateTask(taskToBeRemoved.TaskId, false, true);
				}
				// The handler is unsubscribed before removal so property changes raised by the
				// cancelled task no longer save records or touch counters.
				UnsubscribeProperty(taskToBeRemoved);
				_tasks.Remove(taskToBeRemoved);
				UpdateTasksCount();
				return true;
			}
			return false;
		}

		public void CancelTask(TaskBase taskToBeCancelled)
		{
			// A server-side task is updated on the server first, and the returned state is copied
			// onto the local ServerTask.
			if (taskToBeCancelled.TaskId > 0)
				CancelTaskOnServer(taskToBeCancelled);

			UnsubscribeProperty(taskToBeCancelled);

			taskToBeCancelled?.Cancel();
			UpdateTasksCount();
		}

		private void UpdateUserTasks(Object state)
		{
			var client = _applicationContext.Get<IToolSelectionClient>();
			try
			{
				// The flag is set right after the fetch succeeds. If GetUserTasks throws, the full
				// fetch is retried on the next tick.
				if (!_alreadyFetchedUserTasksForTheFirstTime)
				{
					var taskInformation = client.GetUserTasks();
					_alreadyFetchedUserTasksForTheFirstTime = true;

					if (taskInformation.Count > 0)
					{
						// Each server task is matched by TaskId against the live tasks. Unknown
						// tasks are added, and known ones are updated in place.
						var serverTasks = taskInformation.Select(t => new ServerTask(t)).ToList();

						var cachedTasks = GetClientServerTasks();
						serverTasks.ForEach(cSst =>
						{
							var cachedServerTask = cachedTasks.FirstOrDefault(t => t.TaskId == cSst.TaskId) as ServerTask;
							if (cachedServerTask == null)
								AddTask(cSst, false);
							else
								cachedServerTask.UpdateTask(cSst.ServerTaskObj);
						});
						UpdateTasksCount();
						if (GetInProgressTasks() > 0)
							_activity.ApplicationActions.ShowDownloadButtonHelp(ClientLocalizableResources.Resource.DownloadProgress);
					}
				}
				else
				{
					var tasks = GetClientServerTasks();
					var busyTask = tasks.FirstOrDefault(t => t.IsBusy);
					// The server is queried again only while at least one task with a server id is
					// busy.
					if (busyTask != null)
					{
						var userTasksOnServer = client.GetUserTasks();
						tasks.ForEach(t =>
						{
							var userTaskOnServer = userTasksOnServer.FirstOrDefault(lt => lt.TaskId == t.TaskId);
							if (userTaskOnServer != null)
							{
								var serverTask = (ServerTask)t;
								serverTask.UpdateTask(userTaskOnServer);
							}
						});
					}
				}
			}
			catch
			{
				//ignore
			}
		}

		/// <summary>
		/// Uses GetTasksList, so a task found only in the cache file can also receive the updated
		/// server state.
		/// </summary>
		private void CancelTaskOnServer(TaskBase taskToBeCancelled)
		{
			var client = _applicationContext.Get<IToolSelectionClient>();
			var updatedTask = client.UpdateTask(taskToBeCancelled.TaskId, true, false);
			var tasks = GetTasksList();
			var task = tasks.FirstOrDefault(t => t.TaskId == updatedTask.TaskId);
			if (task != null)
			{
				var serverTask = (ServerTask)task;
				serverTask.UpdateTask(updatedTask);
			}
		}

		public List<string> GetMatchedInProgressTaskPath(string directory, string fileName, List<string> extensions)
		{
			// Lowercases the caller's extensions list in place, so the later Contains check
			// compares lowercase extensions without the dot.
			for (int i = 0; i < (extensions?.Count ?? 0); i++)
			{
				extensions[i] = extensions[i].ToLower();
			}

			fileName = CommonUtil.MakeValidFileName(fileName);
			try
			{
				if (directory.IsNullOrEmptyOrWhiteSpace() || fileName.IsNullOrEmptyOrWhiteSpace() || !extensions.AnyOpt())
				{
					return new List<string>();
				}
				var fullFilePath = Path.Combine(directory, fileName);

				// Returns paths of busy tasks whose file starts with directory/fileName and has a
				// listed extension. For example, fileName "a" with extension "PDF" matches a busy
				// task writing "a (1).pdf" in that directory.
				var matchedFiles = _tasks.Where(t =>
				{
					var ext = Path.GetExtension(t.DownloadedFileInfo?.FilePath);
					if (ext != null && t.IsBusy && t.DownloadedFileInfo != null &&
						extensions.Contains(ext.Replace(".", "")) &&
						t.DownloadedFileInfo.FilePath.StartsWith(fullFilePath))
					{
						return true;
					}
					return false;
				}).Select(t => t.DownloadedFileInfo.FilePath).ToList();
				return matchedFiles;
			}
			catch
			{
				return new List<string>();
			}
		}

		private int GetInProgressTasks() => _tasks.Count(t => t.IsBusy);

		private int GetCompleteTasks() => _tasks.Count(t => t.IsCompleted);
		private int GetFaultyTasksCount() => _tasks.Count(t => t.IsFaulty);
		/// <summary>
		/// Counts only tasks that carry a positive server id.
		/// </summary>
		private List<TaskBase> GetClientServerTasks() => _tasks.WhereOpt(t => t.TaskId > 0).ToList();
		private void UnsubscribeProperty(TaskBase task) => task.PropertyChanged -= TaskPropertyChanged;

		private void TaskPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			UpdateTasksCount();
			var task = (TaskBase)sender;
			// Server tasks are saved as soon as their file info is set. Other tasks are saved only
			// when IsCompleted becomes true.
			if (task is ServerTask)
			{
				if (e.PropertyName == "DownloadedFileInfo" && task.DownloadedFileInfo != null)
					SaveFileRecord(task);
			}
			else if (e.PropertyName == "IsCompleted")
			{
				if (task.IsCompleted)
					SaveFileRecord(task);
			}
		}

		private void UpdateTasksCount()
		{
			_activity.ApplicationActions.SetNumberOfCompleteTasks(GetCompleteTasks());
			_activity.ApplicationActions.SetNumberOfInProgressTasks(GetInProgressTasks());
			_activity.ApplicationActions.UpdateFaultyTasksWarningVisibility(GetFaultyTasksCount() > 0);
		}

		/// <summary>
		/// Reads all lines, then passes them to func. A null result means read-only and leaves the
		/// file untouched. Otherwise the file is truncated and rewritten with the returned lines.
		/// Errors are logged and not rethrown.
		/// </summary>
		private void ModifyTaskCache(Func<List<string>, List<string>> func)
		{
			try
			{
				lock (_lock)
				{
					var IO = ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>();
					var filePath = Path.Combine(IO.UserBaseDirectory, TaskCacheFile);
					// OpenOrCreate lets the first access create an empty cache file.
					using (var fileStream = File.Open(filePath, FileMode.OpenOrCreate))
					{
						var entries = new List<string>(20);

						var reader = new StreamReader(fileStream);
						while (!reader.EndOfStream)
						{
							entries.Add(reader.ReadLine());
						}

						Log.Debug("TaskManagerController: Download task cache: {0} entries read", entries.Count);

						var newState = func(entries);
						if (newState != null)
						{
							Log.Debug("TaskManagerController: Download task cache: writing {0} entries", entries.Count);

							// Truncating also moves the stream position back to 0, so the new
							// lines replace the old content.
							fileStream.SetLength(0);
							var writer = new StreamWriter(fileStream);
							foreach (var it in newState)
							{
								writer.WriteLine(it);
							}
							writer.Flush();
						}
						else
						{
							Log.Debug("TaskManagerController: Download task cache: no modification");
						}
					}
				}
			}
			catch (Exception e)
			{
				Log.Error(e.ToString());
			}
		}

		private void DeleteFileRecord(TaskBase task)
		{
			var filePath = task.DownloadedFileInfo.FilePath;
			ModifyTaskCache((entries) =>
			{
				// The record is found by the path before the first tab. When no record matches,
				// the callback returns null, so neither the cache nor the file on disk is changed.
				var index = entries.FirstIndex(s => s.Substring(0, s.IndexOf(Separator, StringComparison.Ordinal)) == filePath);
				if (index == -1) return null;
				entries.RemoveAt(index);
				try
				{
					if (File.Exists(filePath))
					{
						Log.Debug("TaskManagerController: Deleting a downloaded file: {0}", filePath);
						// Removing a record also deletes the downloaded file itself. A delete
						// failure is logged and the record is still dropped.
						File.Delete(filePath);
					}
				}
				catch (Exception e)
				{
					Log.Error(e.ToString());
				}
				return entries;
			});
		}

		private void SaveFileRecord(TaskBase task)
		{
			string filename = task.DownloadedFileInfo.FilePath;

			var downloadFile = new JObject()
			{
				{"AdditionalText", task.DownloadedFileInfo.AdditionalText},
				{"ObjectId", task.DownloadedFileInfo.ObjectId},
				{"ObjectName", task.DownloadedFileInfo.ObjectName},
				{"CreatedDateTime", task.CreatedDateTime.ToFileTime()}
			}.ToString(Formatting.None);

			var task_type = task.GetType().Name;
			var output = string.Join(Separator, new[] {filename, downloadFile, task_type});

			// Export jobs append a fourth JSON field with the assembly limit and the warnings
			// rendered to text.
			if (task is TaskExportJob taskExportJob)
			{
				var exportedJobData = taskExportJob.ReturnData;
				var exportedJobDataFinal = new JObject();
				if (exportedJobData.ExceededLimitOfToolAssemblies != null)
					exportedJobDataFinal.Add("ExceededLimitOfToolAssemblies", exportedJobData.ExceededLimitOfToolAssemblies);
				if (exportedJobData.ExportJobWarnings?.Count > 0)
				{
					var tooltipText = new TextboxDialogViewModel(exportedJobData.ExportJobWarnings, null).Content;
					exportedJobDataFinal.Add(WarningsAsTextName, tooltipText);
				}
				output = string.Join(Separator, new[] {output, exportedJobDataFinal.ToString(Formatting.None)});

			}
			else if (task is ServerTask serverTask)
			{
				var serverTaskFinal = new JObject();
				serverTaskFinal.Add("TaskId", serverTask.TaskId);
				serverTaskFinal.Add("TaskMessage", serverTask.ServerTaskObj.TaskMessage);
				// Server tasks append a fourth JSON field with their id, message and any tool
				// assembly warnings as text.
				if (serverTask.ServerTaskObj.ExportJobWarnings?.ToolAssemblyWarnings.Count > 0)
				{
					var tooltipText = new TextboxDialogViewModel(serverTask.ServerTaskObj.ExportJobWarnings.ToolAssemblyWarnings, null).Content;
					serverTaskFinal.Add(WarningsAsTextName, tooltipText);
				}
				output = string.Join(Separator, new[] {output, serverTaskFinal.ToString(Formatting.None)});
			}

			ModifyTaskCache((entries) =>
			{
				var index = entries.FirstIndex(s => s.Substring(0, s.IndexOf(Separator, StringComparison.Ordinal)) == filename);
				// Saving again for the same path overwrites the old line. A new path is inserted
				// at the top of the file.
				if (index >= 0)
				{
					entries[index] = output;
				}
				else
				{
					entries.Insert(0, output);
				}
				return entries;
			});
		}

		public List<TaskBase> GetFileRecords()
		{
			List<string> entriesSnapshot = null;
			// Returns null so the cache is only read, then copies the entry list out of the lock.
			ModifyTaskCache((entries) =>
			{
				entriesSnapshot = entries;
				return null;
			});

			List<string> toDelete = null;
			var result = new List<TaskBase>();
			foreach (var entry in entriesSnapshot)
			{
				var entryParts = entry.Split(new [] {Separator}, StringSplitOptions.RemoveEmptyEntries);
				// Entries whose file no longer exists are collected and purged after the loop.
				if (!File.Exists(entryParts[0]))
				{
					(toDelete ?? (toDelete = new List<string>())).Add(entry);
					continue;
				}
				var rawInfo = new DownloadFileInfo() { FilePath = entryParts[0] };
				JsonConvert.PopulateObject(entryParts[1], rawInfo);
				// Entries without a stored creation time fall back to the current time.
				var createdDateTime = DateTime.Now;
				if (entryParts[1].Contains("CreatedDateTime"))
				{
					var jsonProperties = JObject.Parse(entryParts[1]);
					createdDateTime = DateTime.FromFileTime(jsonProperties["CreatedDateTime"].Value<long>());
				}

				TaskBase taskEntry = null;
				// The third field picks the task type by class name. Export jobs and server tasks
				// also parse the fourth JSON field.
				switch (entryParts[2])
				{
					case nameof(TaskDownloadAssembly):
						taskEntry = new TaskDownloadAssembly(rawInfo, ApplicationObjectsProvider.Instance, _applicationContext.GetApplicationSettings());
						break;
					case nameof(TaskDownloadFile):
						taskEntry = new TaskDownloadFile(rawInfo, ApplicationObjectsProvider.Instance, _applicationContext.GetApplicationSettings());
						break;
					case nameof(TaskDownloadReport):
						taskEntry = new TaskDownloadReport(rawInfo, ApplicationObjectsProvider.Instance, _applicationContext.GetApplicationSettings());
						break;
					case nameof(TaskSaveImage):
						taskEntry = new TaskSaveImage(_applicationContext.GetApplicationSettings(), rawInfo);
						break;
					case nameof(TaskExportJob):
						var exportedJobData = JObject.Parse(entryParts[3]);
						var taskExportJobReturnData = new ExportedJobData();

						if (exportedJobData.Property("ExceededLimitOfToolAssemblies") != null)
						{
							taskExportJobReturnData.ExceededLimitOfToolAssemblies = exportedJobData.Value<int>("ExceededLimitOfToolAssemblies");
						}

						var warningAsText = exportedJobData.Property(WarningsAsTextName)?.Value.ToString();

						taskEntry = new TaskExportJob(rawInfo, taskExportJobReturnData, warningAsText, ApplicationObjectsProvider.Instance, _applicationContext.GetApplicationSettings());
						break;
					case nameof(TaskExportOrder):
						taskEntry = new TaskExportOrder(rawInfo, ApplicationObjectsProvider.Instance, _applicationContext.GetApplicationSettings());
						break;
					case nameof(ServerTask):
						var serverTaskInfo = JObject.Parse(entryParts[3]);
						var taskId = serverTaskInfo.Value<int>("TaskId");
						var taskMessage = serverTaskInfo.Property("TaskMessage")?.Value.ToString();
						var exportWarnings = serverTaskInfo.Property(WarningsAsTextName)?.Value.ToString();
						taskEntry = new ServerTask(taskId, rawInfo, taskMessage, exportWarnings);
						break;
				}

				// Entries with an unrecognized type name are also collected for removal.
				if (taskEntry != null)
				{
					taskEntry.CreatedDateTime = createdDateTime;
					result.Add(taskEntry);
				}
				else
				{
					(toDelete ?? (toDelete = new List<string>())).Add(entry);
				}
			}

			if (toDelete != null)
			{
				// Purging needs a separate write pass because the first pass only read the file.
				// Entries are removed by exact line text.
				ModifyTaskCache((entries) =>
				{
					foreach (var d in toDelete) entries.Remove(d);
					return entries;
				});
			}

			return result;
		}
	}
}
