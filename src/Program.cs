/*
 * Deletes the VPN_Sync folder under the user's local application data in three stages: it empties
 * and removes the key subfolders, then removes two config files and the shadowsocks folder, then
 * deletes whatever is left recursively. Each stage has its own try block, so a failure skips only
 * the rest of that stage.
 */
using System;
using System.IO;

namespace VPN_Sync_User_Purge
{
    public class Program
    {
        static void Main(string[] args)
        {
            RemoveUserDirectories();
        }

        private static void RemoveUserDirectories()
        {
            var localDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\VPN_Sync";

            try
            {
                // GetFiles throws when the folder is missing, which skips the rest of this block,
                // including both folder deletes.
                foreach (string file in Directory.GetFiles(localDataDirectory + "\\OpenVPN_Keys\\"))
                {
                    FileInfo file1 = new FileInfo(file);
                    file1.Delete();
                }
                foreach (string file in Directory.GetFiles(localDataDirectory + "\\SS_Keys\\"))
                {
                    FileInfo file1 = new FileInfo(file);
                    file1.Delete();
                }
                // Non-recursive Directory.Delete throws on a non-empty folder, so the files are
                // removed first.
                Directory.Delete(localDataDirectory + "\\OpenVPN_Keys\\");
                Directory.Delete(localDataDirectory + "\\SS_Keys\\");
            }
            catch (Exception)
            {

            }         
            try
            {
                if (File.Exists(localDataDirectory + "\\shadowsocks\\gui-config.json"))
                {
                    File.Delete(localDataDirectory + "\\shadowsocks\\gui-config.json");
                }
                if (File.Exists(localDataDirectory + "\\settings.xml"))
                {
                    File.Delete(localDataDirectory + "\\settings.xml");
                }
                // This throws if shadowsocks still holds other files, but the recursive delete
                // below still removes them.
                Directory.Delete(localDataDirectory + "\\shadowsocks");
            }
            catch (Exception)
            {
                Console.WriteLine("error deleting shadowsocks json");

            }

            try
            {
                DirectoryInfo di = new DirectoryInfo(localDataDirectory);
                di.Delete(true);
            }
            catch (Exception)
            {

            }
           
        }
    }
}
