/*
 * Checks a set of text files in a Resources\Param folder beside the running assembly and reads
 * short date and flag values hidden at fixed character positions in them. Four static builders
 * produce ten-line layouts that mix fixed filler with parameter characters and random digits. The
 * private check methods rebuild those layouts with default arguments and compare only the parts
 * that never vary, and the constructor combines their four results into IsIntegrityKept. The
 * public exemption methods read the variable characters back, cross-check each against a second
 * copy elsewhere in the file, and hand three-character groups to DateOperations.openUpDate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace SectionBoxAnimator.Entitlement
{
    internal class ParamFolderIntegrity
    {
        /// <summary>
        /// Folder holding the checked files, always ending in a backslash, so the builders' bare
        /// file names can be appended directly.
        /// </summary>
        public string paramPath;
        /// <summary>
        /// True only when all four layout checks pass; set once by the constructor.
        /// </summary>
        public bool IsIntegrityKept;
        /// <summary>
        /// Set to true only by trialTxtExemptionLocationsIntegrityCheck when it succeeds; every
        /// other exemption method can only set it to false, so its value depends on which methods
        /// ran last.
        /// </summary>
        public bool exemptionIntegrity;

        /// <summary>
        /// The integrity result is computed eagerly here, so building an instance reads four files
        /// from disk.
        /// </summary>
        public ParamFolderIntegrity()
        {
            string dllLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            DirectoryInfo dllPath = Directory.GetParent(dllLocation);
            // Resolved from the executing assembly's location rather than the working directory,
            // so it follows wherever the DLL is loaded from.
            paramPath = dllPath.FullName + "\\Resources\\Param\\";

            try
            {
                // Each check rebuilds its file's expected lines and compares them to the file on
                // disk; a missing file gives false rather than an exception.
                bool txtFile1 = checkTxt7c596c95();
                
                bool txtFile2 = checkTxt08eb8e45();

                bool txtFile3 = checkTxt75f0bf0c();

                //device id
                bool txtFile4 = checkTxt001ad9f6(); //device id

                // The order of the results doesn't matter, because only the presence of any false
                // is tested.
                List<bool> bulkResults = new List<bool>();
                bulkResults.Add(txtFile1);
                bulkResults.Add(txtFile2);
                bulkResults.Add(txtFile4);
                bulkResults.Add(txtFile3);

                if (bulkResults.Contains(false))
                {
                    IsIntegrityKept = false;
                }
                else
                {
                    IsIntegrityKept = true;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // A file with fewer than ten lines makes a check index past the end of its array,
                // which lands here; only this exception type is caught, so other exceptions
                // propagate to the caller.
                IsIntegrityKept = false;
            }
        }

        public List<DateTime> trialTxtExemptionLocationsIntegrityCheck()
        {
            string exFile1Path = paramPath + "\\7c596c95-cdaa-487a-8f88-c781f0487a16.txt";

            List<DateTime> fromToExemptionDates = new List<DateTime>();

            if (File.Exists(exFile1Path))
            {
                string[] exemptionData1 = System.IO.File.ReadAllLines(exFile1Path);
                string exFile1data = exemptionData1[1];
                string exFile1data1 = exemptionData1[4];
                string exFile1data2 = exemptionData1[6];

                string exFile1data1ch0 = exFile1data[7].ToString();
                string exFile1data1ch1 = exFile1data[5].ToString();
                string exFile1data1ch2 = exFile1data[2].ToString();

                string exFile1data1ch3 = exFile1data1[74].ToString();
                string exFile1data1ch4 = exFile1data1[77].ToString();
                string exFile1data1ch5 = exFile1data1[85].ToString();

                bool check00 = exFile1data1ch0.Equals(exFile1data1ch3);
                bool check1 = exFile1data1ch1.Equals(exFile1data1ch4);
                bool check01 = exFile1data1ch2.Equals(exFile1data1ch5);

                string exFile1data2ch3 = exFile1data1[83].ToString();
                string exFile1data2ch4 = exFile1data1[79].ToString();


                string exFile1data2ch0 = exFile1data[4].ToString();
                string exFile1data2ch1 = exFile1data2[4].ToString();
                string exFile1data2ch2 = exFile1data2[6].ToString();
                string exFile1data2ch5 = exFile1data2[5].ToString();

                bool check10 = exFile1data2ch3.Equals(exFile1data2ch1);
                bool check11 = exFile1data2ch4.Equals(exFile1data2ch2);
                bool check12 = exFile1data2ch0.Equals(exFile1data2ch5);

                List<bool> checkCollection = new List<bool>();
                checkCollection.Add(check00);
                checkCollection.Add(check1);
                checkCollection.Add(check01);
                checkCollection.Add(check10);
                checkCollection.Add(check11);
                checkCollection.Add(check12);



                if (!checkCollection.Contains(false))
                {
                    //fromdate
                    string fromDate = exFile1data1ch2 + exFile1data1ch1 + exFile1data1ch0;
                    //todate
                    string toDate = exFile1data2ch0 + exFile1data2ch4 + exFile1data2ch3;

                    exemptionIntegrity = true;

                    // Each three-character group is turned into a DateTime by
                    // DateOperations.openUpDate.
                    DateTime fromTime = Entitlement.DateOperations.openUpDate(fromDate);
                    DateTime toTime = Entitlement.DateOperations.openUpDate(toDate);

                    // Callers rely on position: index 0 is the start date and index 1 the end
                    // date.
                    fromToExemptionDates.Add(fromTime);
                    fromToExemptionDates.Add(toTime);

                    return fromToExemptionDates;
                }
                else
                {
                    exemptionIntegrity = false;
                    // Failure is signalled with null, not an empty list, so callers must
                    // null-check before indexing.
                    return null;
                }
            }
            else
            {
                exemptionIntegrity = false;
                return null;
            }
        }

        public DateTime licenseTxtExemptionLocationsIntegrityCheck()
        {
            string exFile1Path = paramPath + "\\08eb8e45-0364-4ec1-9463-0c30da812f3e.txt";

            if (File.Exists(exFile1Path))
            {
                string[] exemptionData1 = System.IO.File.ReadAllLines(exFile1Path);
                string exFile1data = exemptionData1[8];
                string exFile1data1 = exemptionData1[1];

                // folder target date
                string exFile1data1ch0 = exFile1data[3].ToString();
                // Index 3 and index 6 both hold dateInfo[2], index 5 holds dateInfo[1] and index 2
                // holds dateInfo[0].
                string exFile1data1ch1 = exFile1data[5].ToString();
                string exFile1data1ch2 = exFile1data[2].ToString();
                string exFile1data1ch5 = exFile1data[6].ToString();

                //txtfile target date
                string exFile1data1ch3 = exFile1data1[86].ToString();
                string exFile1data1ch4 = exFile1data1[84].ToString();

                

                bool check00 = exFile1data1ch0.Equals(exFile1data1ch5);
                bool check1 = exFile1data1ch1.Equals(exFile1data1ch3);
                bool check01 = exFile1data1ch2.Equals(exFile1data1ch4);
                
                List<bool> checkCollection = new List<bool>();
                checkCollection.Add(check00);
                checkCollection.Add(check1);
                checkCollection.Add(check01);


                if (!checkCollection.Contains(false))
                {
                    // Rebuilt in the order dateInfo[0], [1], [2]; for dateInfo "xyz" this passes
                    // "xyz" to openUpDate.
                    string fromDate = exFile1data1ch2 + exFile1data1ch1 + exFile1data1ch0;
                    

                    DateTime licenseTime = Entitlement.DateOperations.openUpDate(fromDate);
                    
                    return licenseTime;
                }
                else
                {
                    exemptionIntegrity = false;
                    // DateTime.MinValue doubles as the not-found result, so callers cannot tell a
                    // missing file from a mismatch.
                    return DateTime.MinValue;
                }
            }
            else
            {
                exemptionIntegrity = false;
                return DateTime.MinValue;
            }
        }

        public DateTime todaydateTxtExemptionLocationsIntegrityCheck()
        {
            string exFile1Path = paramPath + "\\75f0bf0c-8f4d-4d98-8920-a04fc5b20fcf.txt";

            if (File.Exists(exFile1Path))
            {
                string[] exemptionData1 = System.IO.File.ReadAllLines(exFile1Path);
                string exFile1data = exemptionData1[3];
                string exFile1data1 = exemptionData1[7];

                // folder today date 3rd date
                string exFile1data1ch0 = exFile1data[9].ToString();
                string exFile1data1ch1 = exFile1data[6].ToString();
                string exFile1data1ch2 = exFile1data[3].ToString();

                //txtfile target date
                string exFile1data1ch3 = exFile1data1[10].ToString();
                string exFile1data1ch4 = exFile1data1[14].ToString();
                string exFile1data1ch5 = exFile1data1[18].ToString();



                bool check00 = exFile1data1ch0.Equals(exFile1data1ch3);
                bool check1 = exFile1data1ch1.Equals(exFile1data1ch4);
                bool check01 = exFile1data1ch2.Equals(exFile1data1ch5);

                List<bool> checkCollection = new List<bool>();
                checkCollection.Add(check00);
                checkCollection.Add(check1);
                checkCollection.Add(check01);


                if (!checkCollection.Contains(false))
                {
                    // Reassembled as dateInfo[0], [1], [2]; for "xyz" this gives "xyz" again.
                    string fromDate = exFile1data1ch2 + exFile1data1ch1 + exFile1data1ch0;


                    DateTime licenseTime = Entitlement.DateOperations.openUpDate(fromDate);

                    return licenseTime;
                }
                else
                {
                    exemptionIntegrity = false;
                    return DateTime.MinValue;
                }
            }
            else
            {
                exemptionIntegrity = false;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Returns the licenseOrtrial character when the two files that store it agree, otherwise
        /// an empty string.
        /// </summary>
        public string versionIntegrityCheck()
        {
            string exFile1Path = paramPath + "\\7c596c95-cdaa-487a-8f88-c781f0487a16.txt";
            string exFile2Path = paramPath + "\\08eb8e45-0364-4ec1-9463-0c30da812f3e.txt";

            // Both files are required; if either is absent the result is an empty string.
            if ((File.Exists(exFile1Path)) & (File.Exists(exFile2Path)))
            {
                string[] exemptionData1 = System.IO.File.ReadAllLines(exFile1Path);
                string[] exemptionData2 = System.IO.File.ReadAllLines(exFile2Path);

                string exFile1data1 = exemptionData1[1];
                string exFile1data1ch0 = exFile1data1[3].ToString();

                string exFile2data = exemptionData2[8];
                string exFile2data1ch0 = exFile2data[1].ToString();


                bool check00 = exFile1data1ch0.Equals(exFile2data1ch0);
                
                if (check00)
                {
                    // Only one character is returned, so a licenseOrtrial longer than one
                    // character would shift the positions the other readers rely on.
                    return exFile1data1ch0;
                }
                else
                {
                    exemptionIntegrity = false;
                    return "";
                }
            }
            else
            {
                exemptionIntegrity = false;
                return "";
            }
        }


        /// <summary>
        /// Rebuilds the layout with default arguments and requires every fixed part of the ten
        /// lines to match. List index i+1 corresponds to file line i, because item 0 is the file
        /// name.
        /// </summary>
        private bool checkTxt7c596c95()
        {
            List<string> txt7c596c95Info = txt7c596c95();
            // Item 0 of the builder's list is the file name, which is joined to paramPath.
            string txt7c596c95Path = paramPath + txt7c596c95Info[0];

            if (File.Exists(txt7c596c95Path))
            {
                #region read and compare
                string[] txtFile = System.IO.File.ReadAllLines(txt7c596c95Path);
                // The seven fully fixed lines are compared whole.
                bool case0 = txtFile[0].Equals(txt7c596c95Info[1]);
                bool case1 = txtFile[2].Equals(txt7c596c95Info[3]);
                bool case2 = txtFile[3].Equals(txt7c596c95Info[4]);
                bool case3 = txtFile[5].Equals(txt7c596c95Info[6]);
                bool case4 = txtFile[7].Equals(txt7c596c95Info[8]);
                bool case5 = txtFile[8].Equals(txt7c596c95Info[9]);
                bool case6 = txtFile[9].Equals(txt7c596c95Info[10]);

                List<bool> finalCheck0 = new List<bool>();
                finalCheck0.Add(case0);
                finalCheck0.Add(case1);
                finalCheck0.Add(case2);
                finalCheck0.Add(case3);
                finalCheck0.Add(case4);
                finalCheck0.Add(case5);
                finalCheck0.Add(case6);

                if (finalCheck0.Contains(false))
                {
                    return false;
                }
                else
                {
                    string exFile1data1 = txtFile[6].Substring(20);
                    string txt7c596c95Info1 = txt7c596c95Info[7].Substring(20);
                    if (exFile1data1 != txt7c596c95Info1)
                    {
                        return false;
                    }
                    else
                    {
                        string exFile1data2 = txtFile[4].Substring(0, 65);
                        string txt7c596c95Info2 = txt7c596c95Info[5].Substring(0, 65);
                        if (exFile1data2 != txt7c596c95Info2)
                        {
                            return false;
                        }
                        else
                        {
                            // Checked last; the method returns true only after all ten lines have
                            // passed.
                            string exFile1data3 = txtFile[1].Substring(20);
                            string txt7c596c95Info3 = txt7c596c95Info[2].Substring(20);
                            if (exFile1data3 != txt7c596c95Info3)
                            {
                                return false;
                            }
                            else return true;
                        }
                    }
                }


                #endregion

            }
            else
            {
                // A missing file counts as a failed check and not as an error.
                return false;
            }

        }

        private bool checkTxt08eb8e45()
        {
            List<string> txt08eb8e45Info = txt08eb8e45();
            string txt08eb8e45Path = paramPath + txt08eb8e45Info[0];

            if (File.Exists(txt08eb8e45Path))
            {
                #region read and compare
                string[] txtFile = System.IO.File.ReadAllLines(txt08eb8e45Path);
                bool case0 = txtFile[0].Equals(txt08eb8e45Info[1]);
                bool case1 = txtFile[2].Equals(txt08eb8e45Info[3]);
                bool case2 = txtFile[3].Equals(txt08eb8e45Info[4]);
                bool case3 = txtFile[5].Equals(txt08eb8e45Info[6]);
                bool case4 = txtFile[6].Equals(txt08eb8e45Info[7]);
                bool case5 = txtFile[7].Equals(txt08eb8e45Info[8]);
                bool case6 = txtFile[9].Equals(txt08eb8e45Info[10]);

                List<bool> finalCheck0 = new List<bool>();
                finalCheck0.Add(case0);
                finalCheck0.Add(case1);
                finalCheck0.Add(case2);
                finalCheck0.Add(case3);
                finalCheck0.Add(case4);
                finalCheck0.Add(case5);
                finalCheck0.Add(case6);

                if (finalCheck0.Contains(false))
                {
                    return false;
                }
                else
                {
                    string exFile1data1 = txtFile[1].Substring(0, 69); 
                    string txt08eb8e45Info1 = txt08eb8e45Info[2].Substring(0, 69);
                    string exFile1data2 = txtFile[4].Substring(0, 34);
                    string exFile1data3 = txtFile[4].Substring(54);
                    string txt08eb8e45Info2 = txt08eb8e45Info[5].Substring(0, 34);
                    string txt08eb8e45Info3 = txt08eb8e45Info[5].Substring(54);
                    string exFile1data4 = txtFile[8].Substring(20);
                    string txt08eb8e45Info4 = txt08eb8e45Info[9].Substring(20);

                    if (exFile1data1 != txt08eb8e45Info1)
                    {
                        return false;
                    }
                    else if(exFile1data2 != txt08eb8e45Info2)
                    {
                        return false;
                    }
                    else if (exFile1data3 != txt08eb8e45Info3)
                    {
                        return false;
                    }
                    else if (exFile1data4 != txt08eb8e45Info4)
                    {
                        return false;
                    }
                    else return true;   
                }
                #endregion

            }
            else
            {
                return false;
            }

        }

        private bool checkTxt001ad9f6()
        {
            List<string> txt001ad9f6Info = txt001ad9f6();
            string txt001ad9f6Path = paramPath + txt001ad9f6Info[0];

            if (File.Exists(txt001ad9f6Path))
            {
                #region read and compare
                string[] txtFile = System.IO.File.ReadAllLines(txt001ad9f6Path);
                bool case0 = txtFile[1].Equals(txt001ad9f6Info[2]);
                bool case1 = txtFile[3].Equals(txt001ad9f6Info[4]);
                bool case2 = txtFile[4].Equals(txt001ad9f6Info[5]);
                bool case3 = txtFile[5].Equals(txt001ad9f6Info[6]);
                bool case4 = txtFile[6].Equals(txt001ad9f6Info[7]);
                bool case5 = txtFile[7].Equals(txt001ad9f6Info[8]);
                bool case6 = txtFile[8].Equals(txt001ad9f6Info[9]);

                List<bool> finalCheck0 = new List<bool>();
                finalCheck0.Add(case0);
                finalCheck0.Add(case1);
                finalCheck0.Add(case2);
                finalCheck0.Add(case3);
                finalCheck0.Add(case4);
                finalCheck0.Add(case5);
                finalCheck0.Add(case6);

                if (finalCheck0.Contains(false))
                {
                    return false;
                }
                else
                {
                    string exFile1data1 = txtFile[2].Substring(0, 75);
                    string txt001ad9f6Info1 = txt001ad9f6Info[3].Substring(0, 75);
                    if (exFile1data1 != txt001ad9f6Info1)
                    {
                        return false;
                    }
                    else return true;
                }
                #endregion

            }
            else
            {
                return false;
            }

        }

        private bool checkTxt75f0bf0c()
        {
            List<string> txt75f0bf0cInfo = txt75f0bf0c();
            string txt75f0bf0cPath = paramPath + txt75f0bf0cInfo[0];

            if (File.Exists(txt75f0bf0cPath))
            {
                #region read and compare
                string[] txtFile = System.IO.File.ReadAllLines(txt75f0bf0cPath);
                // Every compared line is fixed in the builder, so no substring handling is needed.
                bool case0 = txtFile[0].Equals(txt75f0bf0cInfo[1]);
                bool case1 = txtFile[1].Equals(txt75f0bf0cInfo[2]);
                bool case2 = txtFile[2].Equals(txt75f0bf0cInfo[3]);
                bool case3 = txtFile[4].Equals(txt75f0bf0cInfo[5]);
                bool case4 = txtFile[5].Equals(txt75f0bf0cInfo[6]);
                bool case5 = txtFile[6].Equals(txt75f0bf0cInfo[7]);
                bool case6 = txtFile[8].Equals(txt75f0bf0cInfo[9]);
                bool case7 = txtFile[9].Equals(txt75f0bf0cInfo[10]);

                List<bool> finalCheck0 = new List<bool>();
                finalCheck0.Add(case0);
                finalCheck0.Add(case1);
                finalCheck0.Add(case2);
                finalCheck0.Add(case3);
                finalCheck0.Add(case4);
                finalCheck0.Add(case5);
                finalCheck0.Add(case6);
                finalCheck0.Add(case7);

                // True only when all eight compared lines match exactly.
                if (finalCheck0.Contains(false))
                {
                    return false;
                }
                else return true;
                #endregion

            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Builds the file name plus ten lines for the first file, embedding six trialInfo
        /// characters and licenseOrtrial at fixed positions. The check methods call it with the
        /// defaults and compare only positions these arguments never reach, so the defaults don't
        /// affect the result. trialInfo must have at least six characters, or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        public static List<string> txt7c596c95(string trialInfo = "asdasd", string licenseOrtrial = "8")
        {
            #region info preparation
            // Only the first six characters are used; any further ones are ignored.
            string trialInfo0 = trialInfo[0].ToString();
            string trialInfo1 = trialInfo[1].ToString();
            string trialInfo2 = trialInfo[2].ToString();
            string trialInfo3 = trialInfo[3].ToString();
            string trialInfo4 = trialInfo[4].ToString();
            string trialInfo5 = trialInfo[5].ToString();

            //random number generator
            Random rnd0 = new Random();
            // Each digit is 0 to 9, so it always takes exactly one character and keeps the later
            // offsets fixed.
            string a1 = rnd0.Next(10).ToString();
            string a2 = rnd0.Next(10).ToString();
            string a3 = rnd0.Next(10).ToString();
            string a4 = rnd0.Next(10).ToString();

            //7c596c95-cdaa-487a-8f88-c781f0487a16.txt
            string file1Name = "7c596c95-cdaa-487a-8f88-c781f0487a16.txt";
            string file1Line1 = "ia269cqi86x9y0e18og8tf5elghx472wxgqg447logubj55e5qkz6ddpd1l8peakhkbjopxsgfjr7fclcxovqi7q";
            // Must stay eight characters before the fixed tail, so licenseOrtrial has to be a
            // single character for the indices read by the exemption methods to line up.
            string file1Line1Info = "h6" + trialInfo0 + licenseOrtrial + trialInfo3 + trialInfo1 + "y" + trialInfo2 + "kope1cv00qmxtw3475ffuxd81yn81q2ceb26zv2k33647mv00s69nc4oy7kjft7ps6ossdd6hhpu9u8j";
            string file1Line2Info = "colgi9s4ln1r6u0q6redh7esnsfwldnbr1w1u83p088r8jhlehi7h528eg3jni1zz88t1ishldptdxq5ka8masfg";
            string file1Line3Info = "pgk01u9d4j0ljnhcz7xgdjh9yflgsseupejqlpo6ru2iua48neuj7fg92ag2ks62218bojfab38zl39114kinxa3";
            // The 74-character fixed prefix sets the offsets 74, 77, 79, 83 and 85 used by
            // trialTxtExemptionLocationsIntegrityCheck; changing its length breaks that method.
            string file1Line5 = "508ywki1ca4mo7kp52d223yw9p2ml3gtygev2t7zmteadnxb0jfhgyu0osbles5nncbrq5d07k" + trialInfo2 + "7x" + trialInfo1 + "7" + trialInfo4 + "zl3" + trialInfo5 + "1" + trialInfo0 + "a5";
            string file1Line6 = "qe7crw7pkwt2xe4hon59ijl1yphpd19bag7txa4uqsy3tm1jmvllf2ufht0v3ozrwxrwf28by1b8kdip3ofbipw7";
            // Random digits surround trialInfo[5], [3] and [4] so that those three sit at indices
            // 4, 5 and 6.
            string file1Line7Info = "bk" + a1 + a2 + trialInfo5 + trialInfo3 + trialInfo4 + a3 + a4 + "eod1ao5ipv9rqsyrsfginxcdu9ee841n1ykgb6kcd598zh5ojdh71tlu8e5q6vckpo5gir32gfkf61z";
            string file1Line8 = "91hng06fv0kcbfnzwu6yflwz32n1ssssahmre7q1r565a10kc93lyl156o3vq0otz0ryx9yq02jw0ofeaqn38flc";
            string file1Line9 = "e6no4mr0dqo5s000rkgwwziiorkvrl31utg4usq30echz98jcojmpq1b684ysuad3k011xytk788xlfeaqn38flc";
            string file1Line10 = "n0eujpa74jyflwsbleswbfl4zle4honget45ae1s2f5r45s5a6s2fr3g03s1e0a15g5e8asg1r5128j1lk81gtjy";

            // Item 0 is the file name and items 1 to 10 are the lines, the layout every reader
            // here assumes.
            List<string> finalList = new List<string>();
            finalList.Add(file1Name);
            finalList.Add(file1Line1);
            finalList.Add(file1Line1Info);
            finalList.Add(file1Line2Info);
            finalList.Add(file1Line3Info);
            finalList.Add(file1Line5);
            finalList.Add(file1Line6);
            finalList.Add(file1Line7Info);
            finalList.Add(file1Line8);
            finalList.Add(file1Line9);
            finalList.Add(file1Line10);
            #endregion
            return finalList;
        }

        /// <summary>
        /// Builds the second file around three dateInfo characters and licenseOrtrial; dateInfo
        /// needs at least three characters.
        /// </summary>
        public static List<string> txt08eb8e45(string dateInfo = "asd", string licenseOrtrial = "8") //here dateInfo is from todate
        {
            #region info preparation
            //here dateInfo is from todate
            string trialInfo0 = dateInfo[0].ToString();
            string trialInfo1 = dateInfo[1].ToString();
            string trialInfo2 = dateInfo[2].ToString();

            //random number generator
            Random rnd0 = new Random();
            // Fresh digits are drawn on every call, so two builds never match at these positions,
            // which is why the checks skip them.
            string a1 = rnd0.Next(10).ToString();
            string a2 = rnd0.Next(10).ToString();
            string a3 = rnd0.Next(10).ToString();
            string a4 = rnd0.Next(10).ToString();
            string a5 = rnd0.Next(10).ToString();
            string a6 = rnd0.Next(10).ToString();
            string a7 = rnd0.Next(10).ToString();
            string a8 = rnd0.Next(10).ToString();

            //08eb8e45-0364-4ec1-9463-0c30da812f3e.txt
            string file2Name = "08eb8e45-0364-4ec1-9463-0c30da812f3e.txt";
            string file2Line1 = "8ik0ya2dfhd1ojb79lseg1sya3g3qt8ce6qrvuvklz7w8prs79igmdgeaxztcthz91c3mqih60nrfi0pvkdn5gda";
            // The variable tail starts at index 83, giving dateInfo[0] at 84 and dateInfo[1] at
            // 86.
            string file2Line2Info = "bvkwntyn7bp4ebianomjx18q0cp3sjpax6j06j5p0pwsv9ibp8okzt4gfqy0bn4s3wn1kbzmspq9cern23k" + a1 + trialInfo0 + a3 + trialInfo1 + a5;
            string file2Line3Info = "655lycmn1fji9lk9v5zdc5h3svifoxw260czjz7nw7y97iiyjcz9ifzvl9c49zanlgcabvhlg9b7duf0l1sr98jg";
            string file2Line4Info = "wq2z0grfdz4zrsnq3cy3rzaztp0t0m1a9msxwn9uf4s84y0o88cp4pg9jz01i8uc247h5zqekvo6qnr9zm0vrqht";
            string file2Line5 = "nmgkmztsdhb9yipy6zpw2a2ktcmlgkkjddd6r785mq0o6j46ylgesexfvwj57t8bqe3li6s3yimu5r7vnav9tf2b";
            string file2Line6 = "hyx876h2aqbjss3bk8xhan0z0tj1w8famxxyxdee0ayxwoxem4ga6w4ok0biyphw9tl8vnklq8u6uoiuoixrwc0u";
            string file2Line7Info = "ohgpgaflb3i10jciz7mnypalsv7pxqzmr74pilkm0uss4keypc5mwlha7aftw9e5b6gkabuspzwgv82psmwpxf4v";
            string file2Line8Info = "g3ao9r7z63586scmxxvwjecyhxjtu60lx2hy6mgehm9s5l89dnwvti7v0rk1ayt5dpqtbhon8wuh1gqs7c1a88iz";
            // a6 is used twice and dateInfo[2] twice, so the reader can compare the two copies of
            // dateInfo[2] within this one line.
            string file2Line9Info = a6 + licenseOrtrial + trialInfo0 + trialInfo2 + a6 + trialInfo1 + trialInfo2 + a7 + "i6bx714oxzc0qi1h7tcxuugbe0u96fesiklgok5ue1w5vud1ohf2ezee8uymhn4262oc8bxv4nle0j22";
            string file2Line10 = "ver174pynm3u4imzmdzot52cmlvu906mrams15fc773vj1irgac5ido0v7rsmw4qibie99ugjmose43l0f31c1em";

            List<string> finalList = new List<string>();
            finalList.Add(file2Name);
            finalList.Add(file2Line1);
            finalList.Add(file2Line2Info);
            finalList.Add(file2Line3Info);
            finalList.Add(file2Line4Info);
            finalList.Add(file2Line5);
            finalList.Add(file2Line6);
            finalList.Add(file2Line7Info);
            finalList.Add(file2Line8Info);
            finalList.Add(file2Line9Info);
            finalList.Add(file2Line10);
            #endregion
            return finalList;
        }

        /// <summary>
        /// Builds the fourth file, spreading six deviceId characters between random digits in its
        /// first and last lines; deviceId needs at least six characters.
        /// </summary>
        public static List<string> txt001ad9f6(string deviceId = "012345")
        {
            #region info preparation
            //random number generator
            Random rnd0 = new Random();
            string a0 = rnd0.Next(10).ToString();
            string a1 = rnd0.Next(10).ToString();
            string a2 = rnd0.Next(10).ToString();
            string a3 = rnd0.Next(10).ToString();
            string a4 = rnd0.Next(10).ToString();
            string a5 = rnd0.Next(10).ToString();
            string a6 = rnd0.Next(10).ToString();
            string a7 = rnd0.Next(10).ToString();
            string a8 = rnd0.Next(10).ToString();
            string a9 = rnd0.Next(10).ToString();

            // Only the first six characters are used.
            string deviceId0 = deviceId[0].ToString();
            string deviceId1 = deviceId[1].ToString();
            string deviceId2 = deviceId[2].ToString();
            string deviceId3 = deviceId[3].ToString();
            string deviceId4 = deviceId[4].ToString();
            string deviceId5 = deviceId[5].ToString();


            //001ad9f6-a4a6-4286-9da4-10bfb248acd2.txt
            string file4Name = "001ad9f6-a4a6-4286-9da4-10bfb248acd2.txt";
            // deviceId[0], [1] and [2] land at indices 2, 4 and 11 after the leading digits.
            string file4Line1 = a0 + a1 + deviceId0 + a2 + deviceId1 + "cqi86x" + deviceId2 + "y0e18og8s36elghx472wxgqg447logubj55e5qkz6ddpd1l8peakhkbjopxsgfjr7fclcxovqi7" + a3;
            string file4Line2 = "qh61dcvyokope1cv47qmxtw3475ffuxd81yn81q2ceb26zv2k33647mv00s69nc4oy7kjft7ph6ossdd6hhpu9u8";
            string file4Line3 = "jcok8vgi9y4lr6u0q6redh7esnsfwldnbr1w1u83p088r8jhlehi7h528eg3jni1zz88t1ishldptdxq5ka8masf";
            string file4Line4 = "gpgk01u9d4j1ljnhcz7xgdjh9yflgsseupejqlpo6ru2iuc48neuj7fg92ag2ks62218bojfabko7xp78zl3911s";
            string file4Line5 = "kboi8pmwqdp0xe4rpk1r1zq7me5r34r91a9g5emy8ompk9dhl8tmrmdwr2fkkdca16om8u434x16y1iyftyr1zq2";
            string file4Line6 = "b5tbz6bejim88jbymdxe8dgwi9oqrusfe6c1oc1s4yuckldym30y03jspxh50rhlga678su4q1b1au6ww8bi71ec";
            string file4Line7 = "o0seare10ewncygc08pqighn11pwopdm1tsvo0njuf5hv4nr2xmtfqam1hpcg4xkwozyyo0mmj1sja4fx7kymh8f";
            string file4Line8 = "iyuu3ncupvpic8wmd7xjhu0wltrdax6tl6lxfpy1mhyw762pcet3zrao93qvz9ktort8ta0ymc1v9qptw26i0q02";
            string file4Line9 = "6xvbc7pnp11jqsuawfljtbc3jegqzgmu9ie1pcn6l3cvqm5qt087vcrlew8e2ugkbdb2ik9zjw63lorgbutbg9n2";
            // The last three deviceId characters appear in reverse order: [5] near the start, and
            // [4] and [3] near the end.
            string file4Line10 = a4 + a5 + a6 + deviceId5 + "qupc86512oz29ndokhnlchd7b0xbgyrpnhox1r9yxsekcs5ltiz4hbqt0i82o1q51xxi8lw9bouqp" + deviceId4 + "ph" + deviceId3 + a7 + a8 + a9;


            List<string> finalList = new List<string>();
            finalList.Add(file4Name);
            finalList.Add(file4Line1);
            finalList.Add(file4Line2);
            finalList.Add(file4Line3);
            finalList.Add(file4Line4);
            finalList.Add(file4Line5);
            finalList.Add(file4Line6);
            finalList.Add(file4Line7);
            finalList.Add(file4Line8);
            finalList.Add(file4Line9);
            finalList.Add(file4Line10);
            #endregion

            return finalList;
        }

        public static List<string> txt75f0bf0c(string dateInfo = "asd") //dateInfo is todaydate
        {
            #region info preparation

            string trialInfo0 = dateInfo[0].ToString();
            string trialInfo1 = dateInfo[1].ToString();
            string trialInfo2 = dateInfo[2].ToString();

            //random number generator
            Random rnd0 = new Random();
            string a1 = rnd0.Next(10).ToString();
            string a2 = rnd0.Next(10).ToString();
            string a3 = rnd0.Next(10).ToString();
            string a4 = rnd0.Next(10).ToString();
            string a5 = rnd0.Next(10).ToString();
            string a6 = rnd0.Next(10).ToString();
            string a7 = rnd0.Next(10).ToString();
            string a8 = rnd0.Next(10).ToString();


            //75f0bf0c-8f4d-4d98-8920-a04fc5b20fcf.txt
            string file2Name = "75f0bf0c-8f4d-4d98-8920-a04fc5b20fcf.txt";
            string file2Line1 = "yhu2u4knhuzztoywau3cugxzq8r7ue9sq42y56kqh59fhx4l811eb0a7wpszk8wiq2aeyx874xv3b3rfwsevuscp";
            string file2Line2 = "8c6lh3md1apd4fvkd9k3t8fo49s9pawprbx3uvdlaj3dalb4j9c3nqyv753w7l6vu7k8ud8ke7d1tcyfgdymgojt";
            string file2Line3 = "ve561xm4dwujhykbtpwx443jrhcl20op5qc88wgxo1gmwqg0rgb9i8f7wgccp06sqlzy1dc6a28rsivxrt5dnsoo";
            // dateInfo[0], [1] and [2] fall at indices 3, 6 and 9, matching the reads in
            // todaydateTxtExemptionLocationsIntegrityCheck.
            string file2Line4 = "qh9" + trialInfo0 + "m2" + trialInfo1 + "i" + a1 + trialInfo2 + "4a8vbxdfr98nc2a1eytk4d9oso0xc7go7uc86i1qc97wrvrbinqg2lvhuk17wbpwiuy8cdhqfxo" + a2 + a3 + a4;
            string file2Line5 = "xyzwbnd1mbds76wea17f3upt7buibnchboxf7y3ccnw8t2ti4qubrmr3lkw0slekutliiuwmqnbllp84zwx45y4e";
            string file2Line6 = "fpmh5g93vwntflumug6p1nbkr6zkweuiqfvjtnsx78omjatahbgp0z042qwvsrx3lcq80hofmm9l6tbfs6h9liop";
            string file2Line7 = "kkga8cw06gz3jezs8btu3mi1ns6olxglc7pyf2xenvxjsfsb8xmlamuamp43c7w3rrh7w1g41ijt150qfqtyfo4n";
            // The same characters appear in reverse order at indices 10, 14 and 18, giving the
            // reader a second copy to cross-check.
            string file2Line8 = "so9pu08y" + a5 + "x" + trialInfo2 + "j" + a6 + "l" + trialInfo1 + "vpq" + trialInfo0 + "ofedv7fvp94m3wn1b0250f6e9pds2jrdgcyy8x155ba9fxy4dc7tm3jvbsxqbof37oj" + a7 + a8;
            string file2Line9 = "tflumug6pi1qc9a1eys76wea1qc88wjhykbtprvrbinqghboxf0xc7gomefih3s8btu3miy1dc6arbx3uvdkbtps";
            string file2Line10 = "06g3uvdkbtps2jrl20ouiqfmr3li1qcrgb9i8p5qcm33wn1bx443jrhrbinq88wgxo1ns6olllp8cyy8dhqfarh3";


            List<string> finalList = new List<string>();
            finalList.Add(file2Name);
            finalList.Add(file2Line1);
            finalList.Add(file2Line2);
            finalList.Add(file2Line3);
            finalList.Add(file2Line4);
            finalList.Add(file2Line5);
            finalList.Add(file2Line6);
            finalList.Add(file2Line7);
            finalList.Add(file2Line8);
            finalList.Add(file2Line9);
            finalList.Add(file2Line10);
            #endregion
            return finalList;
        }

    }
}
