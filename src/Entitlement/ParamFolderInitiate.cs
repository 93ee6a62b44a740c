/*
 * Places the parameter files in Resources\Param beside the running assembly. CreateTxts clears
 * that folder, then writes four files. For each file, a ParamFolderIntegrity helper returns a list
 * whose first entry is the file name and whose remaining entries are the lines to write.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Policy;

namespace SectionBoxAnimator.Entitlement
{
    class ParamFolderInitiate
    {
        public string paramPath;
        public ParamFolderInitiate()
        {
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;

            DirectoryInfo directoryInfo = Directory.GetParent(assemblyLocation);

            // The trailing backslash lets the file names be appended directly when building paths.
            paramPath = directoryInfo.FullName + "\\Resources\\Param\\";
        }

        public void CreateTxts(string trialInfo, string licenseInfo, string todayDateInfo, string licenseOrtrial, string shortDeviceId)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(paramPath);
            // Only files directly in the folder are deleted; subfolders are kept. If the folder is
            // missing, GetFiles throws DirectoryNotFoundException and no files are written.
            foreach (FileInfo file in directoryInfo.GetFiles())
            {
                file.Delete();
            }

            createTxt7c596c95(trialInfo, licenseOrtrial);
            createTxt08eb8e45(licenseInfo, licenseOrtrial);
            createTxt001ad9f6(shortDeviceId);
            createTxt75f0bf0c(todayDateInfo);
        }

        private void createTxt7c596c95(string trialInfo, string licensedOrtrial)
        {
            List<string> infos7c596c95 = ParamFolderIntegrity.txt7c596c95(trialInfo, licensedOrtrial);
            // The first entry names the file, and it is removed so that only the content lines are
            // written.
            string fileName = infos7c596c95[0];
            string path = this.paramPath + fileName;
            infos7c596c95.RemoveAt(0);
            string[] tosave = infos7c596c95.ToArray();

            File.WriteAllLines(path, tosave);
        }

        private void createTxt08eb8e45(string licenseInfo, string licensedOrtrial)
        {
            List<string> infos08eb8e45 = ParamFolderIntegrity.txt08eb8e45(licenseInfo, licensedOrtrial);
            string fileName = infos08eb8e45[0];
            string path = this.paramPath + fileName;
            infos08eb8e45.RemoveAt(0);
            string[] tosave = infos08eb8e45.ToArray();

            File.WriteAllLines(path, tosave);
        }

        /// <summary>
        /// When no short identifier is passed, "012345" is used.
        /// </summary>
        private void createTxt001ad9f6(string shortDeviceId="012345")
        {
            List<string> infos001ad9f6 = ParamFolderIntegrity.txt001ad9f6(shortDeviceId);
            string fileName = infos001ad9f6[0];
            string path = this.paramPath + fileName;
            infos001ad9f6.RemoveAt(0);
            string[] tosave = infos001ad9f6.ToArray();

            File.WriteAllLines(path, tosave);
        }


        /// <summary>
        /// This method is public, so it can rewrite just the date file without clearing the folder.
        /// File.WriteAllLines replaces any existing file of the same name.
        /// </summary>
        public void createTxt75f0bf0c(string todayDateInfo)
        {
            List<string> infos75f0bf0c = ParamFolderIntegrity.txt75f0bf0c(todayDateInfo);
            string fileName = infos75f0bf0c[0];
            string path = this.paramPath + fileName;
            infos75f0bf0c.RemoveAt(0);
            string[] tosave = infos75f0bf0c.ToArray();

            File.WriteAllLines(path, tosave);
        }
    }

}
