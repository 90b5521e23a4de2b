/*
 * Reads machining features from an XML file on a background task and reports them through
 * callbacks, so `ImportFromFile` returns at once. The task runs on `TaskScheduler`, which is the
 * default scheduler unless another is assigned. Each feature node becomes a `JobFeatureInfoExt`
 * with fixed provider ids and a sequence number counting from 1. A duplicate parameter name stops
 * the read and goes to `exceptionHandler`. `completedHandler` then still runs with the features
 * collected before the failure.
 */
using System;
using Constants = MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using MiviNor.Client.Infrastructure.Services.Xml;
using MiviNor.Data;
using MiviNor.Enumerations;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
	public class ImportJobFeaturesService : IImportJobFeaturesService
	{
		TaskScheduler _taskScheduler;
		public TaskScheduler TaskScheduler
		{
			// Resolved lazily, so a scheduler assigned before the first import is the one used.
			get { return _taskScheduler ?? (_taskScheduler = TaskScheduler.Default); }
			set { _taskScheduler = value; }
		}

		Task ExecuteAsync(Action action)
		{
			return new TaskFactory(TaskScheduler).StartNew(action);
		}

		public void ImportFromFile(string filePath, Action<IEnumerable<IJobFeatureInfoExt>> completedHandler, Action<Exception> exceptionHandler)
		{
			// Filled on the worker task and handed to `completedHandler` only after that task has
			// finished.
			var features = new List<IJobFeatureInfoExt>();

			// The continuation is attached unconditionally, so `completedHandler` runs after both
			// success and a handled exception.
			ExecuteAsync(() =>
			{
				try
				{
					using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
					{
						var xmlRsettings = new XmlReaderSettings
						{
							IgnoreComments = true,
							IgnoreProcessingInstructions = true,
						};
						var xmlReader = XmlReader.Create(stream, xmlRsettings);
						var reader = new MachiningFeatureXmlReader(xmlReader);
						// Pre-incremented in the constructor call, so the first feature gets
						// sequence 1, the second 2, and so on.
						int num = 0;
						foreach (var mfNode in reader)
						{
							var parameters = new Dictionary<string, string>();
							foreach (var mfNodeParam in mfNode)
							{
								// A repeated name within one feature node aborts the whole import
								// rather than overwriting the earlier value.
								if (parameters.ContainsKey(mfNodeParam.Name))
								{
									throw new ArgumentException(String.Format("Duplicate feature parameter '{0}'", mfNodeParam.Name));
								}
								parameters.Add(mfNodeParam.Name, mfNodeParam.Value);
							}
							var jobFeature = new JobFeatureInfoExt(
								featureId: (int)mfNode.TypeId,
								featureProviderId: (short)Constants.MachiningFeatureComplexity.Complex,
								ruleProviderId: (short)Constants.MachiningFeatureSignificance.Related,
								rankingProviderId: (short)Constants.MachiningFeatureInclusion.IncludedInHit,
								featureSequenceId: 0,
								featureName: mfNode.Name,
								unit: mfNode.Units,
								parameters: parameters,
								sequence: ++num,
								externalId: mfNode.ExternalFeatureId);
							features.Add(jobFeature);
						}
					}
				}
				catch (Exception ex)
				{
					// Features read before the failure stay in the list that `completedHandler`
					// receives.
					exceptionHandler(ex);
				}
			}).ContinueWith(obj => completedHandler(features));
		}
	}
}
