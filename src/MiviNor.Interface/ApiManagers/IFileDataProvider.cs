/*
 * Downloads a stored file, or a tool assembly model in STEP, STL or DWG form, to a file path.
 * Results come back through callbacks: saveFileCallback receives a string and a bool, and
 * exceptionCallback receives any exception. Each assembly download takes a zipped flag and a
 * ModelComplexity.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System;
    using Enumerations.Constants;
    using Enumerations.Enum;
    using Enumerations.ReportMcud;
    using Provider;

    public interface IFileDataProvider : IDataServiceProvider
    {
        /// <summary>
        /// requester defaults to DocumentRequester.MiviNor.
        /// </summary>
        void Download(int fileId, string filePathName, Action<string, bool> saveFileCallback,
            Action<Exception> exceptionCallback, DocumentRequester requester = DocumentRequester.MiviNor);

        void DownloadAssemblyAsStep(
            IToolAssembly assembly,
            bool zipped,
            string filePathName,
            Action<string, bool> saveFileCallback,
            Action<Exception> exceptionCallback,
            ModelComplexity complexity);
        /// <summary>
        /// Only the STL form takes a triangulation coefficient, and only here is complexity
        /// nullable and optional.
        /// </summary>
        void DownloadAssemblyAsStl(IToolAssembly assembly,
            bool zipped,
            double triangulationCoeff,
            string filePathName,
            Action<string, bool> saveFileCallback,
            Action<Exception> exceptionCallback,
            ModelComplexity? complexity = null);

        /// <summary>
        /// Only the DWG form takes a TwoDDrawingType.
        /// </summary>
        void DownloadAssemblyAsDwg(IToolAssembly assembly,
            bool zipped,
            string filePathName,
            Action<string, bool> saveFileCallback,
            Action<Exception> exceptionCallback,
            ModelComplexity complexity,
            TwoDDrawingType drawingType);
    }
}
