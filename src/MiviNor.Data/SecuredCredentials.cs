/*
 * Holds a user name and a password, copying the password character by character into a
 * SecureString that is then made read-only. Password converts it back to a plain string on each
 * read through an unmanaged BSTR that is freed afterwards.
 */
using System;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using System.Security;
using System.Runtime.InteropServices;

namespace MiviNor.Data
{
    public class SecuredCredentials : ISecuredCredentialsBase
    {
        private readonly SecureString _securedPassword;

        public SecuredCredentials(string password, string userName)
        {
            _securedPassword = new SecureString();

            // An empty password yields an empty SecureString.
            foreach (char c in password)
            {
                _securedPassword.AppendChar(c);
            }
            _securedPassword.MakeReadOnly();     // new strings can't be appended
            UserName = userName;
        }

        private static string SecureStringToString(SecureString value)
        {
            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToBSTR(value);
                return Marshal.PtrToStringBSTR(valuePtr);
            }
            finally
            {
                // Runs even when reading the string back throws, so the unmanaged copy is released
                // either way.
                Marshal.FreeBSTR(valuePtr);
            }
        }

        public string UserName { get; private set; }

        public bool IsInternalAccount { get; set; }

        public string Password
        {
            get { return SecureStringToString(_securedPassword); }
        }
    }
}
