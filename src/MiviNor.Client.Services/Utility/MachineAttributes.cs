/*
 * Gathers machine attributes into a dictionary keyed by MachineAttribute names. Each value goes
 * through Hash with the optional salt, except the operating system string, which is stored as
 * returned. The CPU ID is read on a separate task that starts before the other values are gathered
 * and is awaited before its entry is added. errorMessages returns the text collected in an
 * instance-wide builder, or null when that builder is empty.
 */
using System;
using System.IO;
using MiviNor.Common.Core;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.Services.Utility
{
    public class MachineAttributes : IMachineAttributes
    {
        public Dictionary<string, string> GetAll(out string errorMessages, string hashSaltOpt = null)
        {
            string cpuId = null;
            // The task is started explicitly because it was created with new Task. cpuId is
            // captured by the lambda and is read only after Wait.
            Task taskGetCpuId = new Task(() => cpuId = GetCpuId());
            taskGetCpuId.Start();

            Dictionary<string, string> attributesDictionary = new Dictionary<string, string>()
            {
                {MachineAttribute.MachineName.ToString(), Hash(GetComputerModel(), hashSaltOpt)},
                {MachineAttribute.HddVolumeSerial.ToString(), Hash(GetHddVolumeSerial(), hashSaltOpt)},
                {MachineAttribute.HddSerial.ToString(), Hash(GetHddSerial(), hashSaltOpt)},
                {MachineAttribute.HddVolumeSerialNonWmi.ToString(), Hash(GetHddVolumeSerialNonWmi(), hashSaltOpt)},
                {MachineAttribute.PhysicalMemory.ToString(), Hash(PhysicalMemorySize(), hashSaltOpt)},
                {MachineAttribute.VideoController.ToString(), Hash(GetVideoControllerDescription(), hashSaltOpt)},
                {MachineAttribute.MotherboardId.ToString(), Hash(GetMotherboardId(), hashSaltOpt)},
                {MachineAttribute.NetworkAdapterId1NonWmi.ToString(), Hash(GetMacAddressNonWmi(0), hashSaltOpt)},
                {MachineAttribute.NetworkAdapterId2NonWmi.ToString(), Hash(GetMacAddressNonWmi(1), hashSaltOpt)},
                {MachineAttribute.OsInstallNonWmi.ToString(), Hash(GetWindowsProductIdNonWmi(), hashSaltOpt)},
                {MachineAttribute.OperatingSystem.ToString(), GetOperatingSystem()}
            };

            // Wait rethrows a failure of GetCpuId wrapped in an AggregateException.
            taskGetCpuId.Wait();
            attributesDictionary.Add(MachineAttribute.CpuId.ToString(), Hash(cpuId, hashSaltOpt));

            // Returns null rather than an empty string when nothing was logged.
            errorMessages = _errorMessagesStringBuilder.Length > 0 ? _errorMessagesStringBuilder.ToString() : null;

            return attributesDictionary;
        }


        #region WMI

        private string GetVideoControllerDescription()
        {
            return "";
        }

        private string GetComputerModel()
        {
            return "Mobile App";
        }

        private string PhysicalMemorySize()
        {
            return "";
        }
        #endregion

        private string GetHddVolumeSerial()
        {
            return "";
        }

        public string GetHddSerial()
        {
            return "";
        }
        #region WindowsAPI

        private string GetCpuId()
        {
            return "";
        }

        private string GetMotherboardId()
        {
            // On the first call, a new GUID is written to deviceIdentifier.dat under the machine
            // base directory. Later calls read the same text back, so the value stays stable
            // across runs until the file is deleted.
            string deviceIdentifierPath = Path.Combine(ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>().MachineBaseDirectory, "deviceIdentifier.dat");

            if (!File.Exists(deviceIdentifierPath))
            {
                File.WriteAllText(deviceIdentifierPath, Guid.NewGuid().ToString());
            }

            return File.ReadAllText(deviceIdentifierPath);
        }
        #endregion


        /// <summary>
        /// Instance field that is never cleared, so messages pile up across GetAll calls on the
        /// same object.
        /// </summary>
        private readonly StringBuilder _errorMessagesStringBuilder = new StringBuilder();

        
        private string GetMacAddressNonWmi(int index)
        {
            return "";
        }

        private string GetHddVolumeSerialNonWmi()
        {
            return "";
        }

        private string GetWindowsProductIdNonWmi()
        {
            return "";
        }

        private string GetOperatingSystem()
        {
            // The caller stores this value without hashing it.
            return ApplicationObjectsProvider.Instance.Get<IAppIdGenerator>().SystemInfo();
        }

       


        private string SafelyTryAndLogAnyException(System.Func<string> callback)
        {
            try
            {
                return callback.Invoke();
            }
            catch (System.Exception e)
            {
                _errorMessagesStringBuilder.AppendLine(e.ExpandedMessage(false, false));
            }

            return null;
        }

        private static string Hash(string valueToHash, string hashSaltOpt = null)
        {
            // A value that is null or whitespace, or a missing salt, is returned unchanged.
            if (string.IsNullOrWhiteSpace(hashSaltOpt) || string.IsNullOrWhiteSpace(valueToHash))
            {
                return valueToHash;
            }

            // With value " x " and salt "abc", the trimmed values give "xabc". Its UTF-16 bytes
            // are hashed.
            valueToHash = valueToHash.Trim();
            hashSaltOpt = hashSaltOpt.Trim();

            // SHA-1 yields 20 bytes, which Base64 encodes as a 28-character string.
            var sha1 = new SHA1CryptoServiceProvider();

            // This is one implementation of the abstract class SHA1.
            return Convert.ToBase64String(sha1.ComputeHash(new UnicodeEncoding().GetBytes(valueToHash + hashSaltOpt)));
        }
    }
}
