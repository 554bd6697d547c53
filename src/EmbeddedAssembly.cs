/*
 * Loads assemblies stored as manifest resources of the running assembly and keeps them in a static
 * map keyed by full name, so a resolve handler can return them through Get. Load must run before
 * Get can find anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

public class EmbeddedAssembly
{
    static Dictionary<string, Assembly> dic = null;
    public static void Load(string embeddedResource, string fileName)
    {
        if (dic == null)
            dic = new Dictionary<string, Assembly>();

        byte[] ba = null;
        Assembly asm = null;
        using (var stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedResource))
        {
            if (stm == null)
                throw new Exception(embeddedResource + " is not found in Embedded Resources.");

            ba = new byte[(int)stm.Length];
            stm.Read(ba, 0, (int)stm.Length);
            // If loading the bytes or adding to the map throws, the exception is swallowed and the
            // same bytes are loaded from a temp file instead.
            try
            {
                asm = Assembly.Load(ba);
                dic.Add(asm.FullName, asm);
                return;
            }
            catch
            {
            }
        }

        bool fileOk = false;
        string tempFile = "";
        using (var sha1 = new SHA1CryptoServiceProvider())
        {
            // The hex SHA-1 of the resource bytes, with dashes removed, is compared with the hash
            // of the file in the temp folder named by fileName; a matching copy is reused rather
            // than rewritten.
            var fileHash = BitConverter.ToString(sha1.ComputeHash(ba)).Replace("-", string.Empty);
            tempFile = Path.GetTempPath() + fileName;
            if (File.Exists(tempFile))
            {
                var bb = File.ReadAllBytes(tempFile);
                string tempFileHash = BitConverter.ToString(sha1.ComputeHash(bb)).Replace("-", string.Empty);

                if (fileHash == tempFileHash)
                    fileOk = true;
                else
                    fileOk = false;
            }
            else
            {
                fileOk = false;
            }
        }

        if (!fileOk)
        {
            System.IO.File.WriteAllBytes(tempFile, ba);
        }

        asm = Assembly.LoadFile(tempFile);
        // Add throws if an assembly with the same full name is already stored.
        dic.Add(asm.FullName, asm);
    }

    public static Assembly Get(string assemblyFullName)
    {
        // Unknown names return null, which lets the runtime's normal resolution failure go ahead.
        if (dic == null || dic.Count == 0)
            return null;

        if (dic.ContainsKey(assemblyFullName))
            return dic[assemblyFullName];

        return null;
    }
}
