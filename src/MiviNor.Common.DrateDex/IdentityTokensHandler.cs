/*
 * Persists identity tokens as empty files whose names are the tokens: one machine token with
 * extension mtoken, and any number of user tokens with extension utoken, each stored as
 * token_privateLabel. Each setter deletes every file of its kind before writing, so a write
 * replaces the whole set, and one lock per kind serializes these steps within the process.
 * GetUserTokens and SetUserTokens translate between plain tokens and the suffixed names that the
 * UserTokens property reads and writes. Folders come from the current ILocalFilePathHandler, and
 * when it is absent the folder paths are null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Common.DrateDex
{
    public static class IdentityTokensHandler
    {
        private const string MachineIdentityExtension = "mtoken";
        private const string UserIdentityExtension = "utoken";

        private static readonly object __userTokensLock = new object();
        private static readonly object __machineTokensLock = new object();

        /// <summary>
        /// Joins a user token to its private label in the file name; tokens that contain this
        /// character are not read back by GetUserTokens.
        /// </summary>
        private const char _tokenSeparator = '_';

        private static ILocalFilePathHandler LocalFilePathHandler
            => MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>();

        /// <summary>
        /// Null when no ILocalFilePathHandler is registered; Directory.Exists then reports false,
        /// so the getters return null.
        /// </summary>
        private static string UserTokensFolder => LocalFilePathHandler == null ? null : Path.Combine(LocalFilePathHandler.UserBaseDirectory,
            //Internal versioning should not factor in to user identity tokens folder since user tokens will remain static
            //regardless of internal versioning changes
            "MiviNor",
            LocalFilePathHandler.ApplicationBaseDirectory);

        private static string MachineTokensFolder => LocalFilePathHandler == null ? null : Path.Combine(LocalFilePathHandler.UserBaseDirectory,
            //Internal versioning should not factor in to machine identity tokens folder since machine tokens will remain static
            //regardless of internal versioning changes
            "MiviNor",
            "RentaFen");

        /// <summary>
        /// Raw file names without extension, such as abc_3 for abc_3.utoken; null when the folder
        /// does not exist.
        /// </summary>
        private static List<string> UserTokens
        {
            get
            {
                lock (__userTokensLock)
                {
                    if (!Directory.Exists(UserTokensFolder))
                    {
                        return null;
                    }

                    return Directory.GetFiles(UserTokensFolder, GetIdentityFileSearchPattern(UserIdentityExtension))
                        .Select(Path.GetFileNameWithoutExtension).ToList();
                }
            }
            set
            {
                lock (__userTokensLock)
                {
                    if (!Directory.Exists(UserTokensFolder))
                    {
                        Directory.CreateDirectory(UserTokensFolder);
                    }

                    // Clearing first makes the new list the complete set, so tokens for other
                    // private labels are removed too.
                    DeleteIdentityFiles(UserTokensFolder, UserIdentityExtension);

                    value.ToList().ForEach(token => File.Create(GetIdentityFilePath(UserTokensFolder, token, UserIdentityExtension)).Dispose());
                }
            }
        }


        public static string MachineToken
        {
            get
            {
                lock (__machineTokensLock)
                {
                    if (!Directory.Exists(MachineTokensFolder))
                    {
                        return null;
                    }

                    // The setter keeps at most one file, so the first match is the token; with
                    // several files the choice depends on the order GetFiles returns.
                    var identityTokenPath = Directory.GetFiles(MachineTokensFolder, GetIdentityFileSearchPattern(MachineIdentityExtension)).FirstOrDefault();

                    return identityTokenPath == null ? null : Path.GetFileNameWithoutExtension(identityTokenPath);
                }
            }
            set
            {
                lock (__machineTokensLock)
                {
                    if (!Directory.Exists(MachineTokensFolder))
                    {
                        Directory.CreateDirectory(MachineTokensFolder);
                    }

                    DeleteIdentityFiles(MachineTokensFolder, MachineIdentityExtension);

                    File.Create(GetIdentityFilePath(MachineTokensFolder, value, MachineIdentityExtension)).Dispose();
                }
            }
        }

        public static List<string> GetUserTokens(int privateLabel)
        {
            var userTokens = new List<string>();

            UserTokens?.ForEach(p =>
            {
                // Including the separator keeps label 3 from matching abc_13, since that name ends
                // with _13.
                if (p.EndsWith(_tokenSeparator + privateLabel.ToString(), StringComparison.Ordinal))
                {
                    var result = p.Split(_tokenSeparator).ToList();

                    // Only two-part names count: abc_3 yields abc, while a_b_3 splits into three
                    // parts and is skipped.
                    if (result.Count == 2)
                        userTokens.Add(result.First());
                }
            });

            // Empty, never null, when the folder or any matching files are missing.
            return userTokens;
        }

        public static void SetUserTokens(List<string> userToken, int privateLabel)
        {
            // Replaces every stored user token, not only those of this private label.
            UserTokens = userToken.Select(p => p + _tokenSeparator + privateLabel.ToString()).ToList();
        }

        public static void DeleteUserTokens()
        {
            // Writing an empty list deletes all user token files and creates the folder if it is
            // missing.
            UserTokens = new List<string>();
        }

        private static void DeleteIdentityFiles(string folder, string extension)
        {
            Directory.GetFiles(folder, GetIdentityFileSearchPattern(extension)).ToList().ForEach(File.Delete);
        }

        private static string GetIdentityFileSearchPattern(string extension)
        {
            // Gives *.utoken or *.mtoken as the GetFiles pattern.
            return GetIdentityFileName("*", extension);
        }

        private static string GetIdentityFilePath(string folder, string value, string extension)
        {
            var fileName = GetIdentityFileName(value, extension);
            return Path.Combine(folder, fileName);
        }

        private static string GetIdentityFileName(string value, string extension)
        {
            return string.Format("{0}.{1}", value, extension);
        }
    }
}
