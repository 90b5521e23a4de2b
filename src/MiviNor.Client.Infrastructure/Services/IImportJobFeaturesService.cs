/*
 * Imports job features from a file and reports the results and any exception through callbacks,
 * not through a return value.
 */
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IImportJobFeaturesService
    {
        void ImportFromFile(string filePath,
            Action<IEnumerable<IJobFeatureInfoExt>> completedHandler,
            Action<Exception> exceptionHandler);
    }
}
