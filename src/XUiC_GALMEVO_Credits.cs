/*
 * Shows a scrolling credits list built from XML files: the base game's credits file plus extra
 * files named in the additional_credits attribute, ordered by first_my_credits. On open,
 * FileCredits gathers the file paths. LoadCredits then parses each file into categories of credit
 * entries and clones header and row templates under a grid. Update scrolls the grid upward every
 * frame. The grid starts one grid-height below its anchor and is put back there on open and on
 * close.
 */
using Platform;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;

namespace IxvaVan
{
    class XUiC_GALMEVO_Credits : XUiController
    {
        #region Override XUiController

        public override void Init()
        {
            base.Init();

            this.creditsGridXui = base.GetChildById("creditsGrid").ViewComponent as XUiV_Grid;
            this.creditsGrid = this.creditsGridXui.UiTransform;  
            // Negative of the grid's height, so the list begins out of view below and scrolls in.
            this.startPos = -this.creditsGridXui.Size.y;
            this.creditsGrid.localPosition = new Vector3(0f, this.startPos, 0f);

            this.headerRowTemplate = this.GetChildById("headerRowTemplate").ViewComponent.UiTransform.gameObject;     
            this.normalRowTemplate = this.GetChildById("normalRowTemplate").ViewComponent.UiTransform.gameObject;
        }

        public override void OnOpen()
        {
            base.OnOpen();
            base.RefreshBindings(false);

            // The templates only serve as clone sources; hiding them keeps them out of the shown
            // list, while each clone is activated on its own.
            this.headerRowTemplate.SetActive(false);
            this.normalRowTemplate.SetActive(false);

            this.FileCredits();
            // FileCredits must run first, since LoadCredits reads the paths it collects in
            // customNewCredits.
            this.LoadCredits();

            // Makes the next Update snap the grid to its start instead of scrolling, so the list
            // begins from the bottom after opening.
            this.toRefresh = true;
        }      

        public override void OnClose()
        {
            base.OnClose();
            this.creditsGrid.localPosition = new Vector3(0f, this.startPos, 0f);
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            // On a refresh frame the grid is reset; on every other frame it rises 40 units per
            // second scaled by frame time, so at _dt 0.02 it moves 0.8 units.
            if (this.toRefresh)
            {
                this.creditsGrid.localPosition = new Vector3(0f, this.startPos, 0f);
                this.toRefresh = false;
            }
            else
            {
                //Litle hardcoded speed 
                this.creditsGrid.localPosition += new Vector3(0f, 40f * _dt, 0f);
            }
        }

        public override bool ParseAttribute(string _name, string _value, XUiController _parent)
        {
            switch (_name)
            {
                case "additional_credits":
                    // Splits the comma list and trims each name, dropping empty ones: "a.xml,
                    // ,b.xml" adds a.xml and b.xml. Repeated attributes append to the same list.
                    string[] creditsFiles = _value.Split(new char[]
                    {
                    ','
                    });
                    for (int j = 0; j < creditsFiles.Length; j++)
                    {
                        string creditsFile = creditsFiles[j].Trim();

                        if (creditsFile.Length > 0)
                        {
                            this.customCreditsBase.Add(creditsFile);
                        }
                    }
                    return true;
                case "first_my_credits":
                    // When true, the extra files are read before the base credits, which also
                    // decides which file wins a repeated category name.
                    this.customCreditsFirst = StringParsers.ParseBool(_value, 0, -1, true);
                    return true;
            }            
            return base.ParseAttribute(_name, _value, _parent);
        }

        #endregion

        #region Credits  

        /// <summary>
        /// Builds customNewCredits in display order. An extra file is added only when
        /// PatchModPathString gives a path and GetPatchExists returns non-null for it, and the
        /// GetPatchExists result is what gets stored. The base credits path is added only when it
        /// is non-empty.
        /// </summary>
        private void FileCredits()
        {         
            if (this.customCreditsFirst)
            {
                //Add credits to the list first
                foreach (string creditsFile in this.customCreditsBase)
                {
                    string patch = YE_FindDirectories.PatchModPathString(creditsFile);

                    if ((patch != null) && (YE_FindDirectories.GetPatchExists(patch) != null))
                    {
                        this.customNewCredits.Add(YE_FindDirectories.GetPatchExists(patch));
                    }
                }

                //Second save vanilla credits patch
                string vanillaCredits = YE_FindDirectories.CreditsLocations("Credits");

                if (!string.IsNullOrEmpty(vanillaCredits))
                {
                    this.customNewCredits.Add(vanillaCredits);
                }
            }
            else
            {
                //First vanilla credits patch                
                string vanillaCredits = YE_FindDirectories.CreditsLocations("Credits");

                if (!string.IsNullOrEmpty(vanillaCredits))
                {
                    this.customNewCredits.Add(vanillaCredits);
                }

                //Second save credits in the list
                foreach (string creditsFile in this.customCreditsBase)
                {
                    string patch = YE_FindDirectories.PatchModPathString(creditsFile);

                    if ((patch != null) && (YE_FindDirectories.GetPatchExists(patch) != null))
                    {
                        this.customNewCredits.Add(YE_FindDirectories.GetPatchExists(patch));
                    }
                }
            }     
        } 

        protected void LoadCredits()
        {
            // Parsing and row creation happen once per controller: after the first load, credits
            // is non-null, so later opens reuse the rows already under the grid.
            if (this.credits != null)
            {
                return;
            }

            this.credits = new Dictionary<string, List<XUiC_GALMEVO_Credits.CreditsInfo>>();
            this.categories = new List<string>();

            if (this.customNewCredits.Count > 0)
            {
                foreach (string creditsFile in this.customNewCredits)
                {
                    XDocument xdoc = XDocument.Load(creditsFile);
                    // Each child of the root is a category named by its name attribute, and each
                    // of that category's children is one credit.
                    foreach (XElement categoryElement in xdoc.Root.Elements())
                    {
                        string name = categoryElement.GetAttribute("name");
                        List<XUiC_GALMEVO_Credits.CreditsInfo> category = new List<XUiC_GALMEVO_Credits.CreditsInfo>();

                        foreach (XElement creditElement in categoryElement.Elements())
                        {
                            CreditsInfo creditInfo;
                            creditInfo = default(XUiC_GALMEVO_Credits.CreditsInfo);

                            // Missing name, center_text or contribution attributes become empty
                            // strings, so the label code below never gets null.
                            if (creditElement.GetAttribute("name") != null)
                            {
                                creditInfo.Name = creditElement.GetAttribute("name");
                            }
                            else
                            {
                                creditInfo.Name = "";
                            }

                            if (creditElement.GetAttribute("center_text") != null)
                            {
                                creditInfo.CenterText = creditElement.GetAttribute("center_text");
                            }
                            else
                            {
                                creditInfo.CenterText = "";
                            }

                            if (creditElement.GetAttribute("contribution") != null)
                            {
                                creditInfo.Contribution = creditElement.GetAttribute("contribution");
                            }
                            else
                            {
                                creditInfo.Contribution = "";
                            }

                            category.Add(creditInfo);
                        }                                              
                        // The first file that defines a category name wins; later categories with
                        // that name are dropped with a warning, and categories keeps first-seen
                        // order for display.
                        if (!this.credits.ContainsKey(name))
                        {
                            this.categories.Add(name);
                            this.credits.Add(name, category);
                        }
                        else
                        {
                            Debug.LogWarning("Please the names of the categories do not have to be repeated, The name already exists: '" + name + "' It is repeated in: " + creditsFile);
                        }                       
                    }
                }
            }

            //Finally add other special lines
            int countInt = 1000;
            // countInt starts at 1000 and is raised before every row, so each row name gets a
            // unique four-digit prefix that sorts in creation order while below 10000. A category
            // with two credits takes 1001 for its header, 1002 and 1003 for the credits, and 1004
            // for its spacer.
            for (int k = 0; k < this.categories.Count; k++)
            {
                countInt++;
                string key = this.categories[k];

                GameObject headerRow = UnityEngine.Object.Instantiate<GameObject>(this.headerRowTemplate);
                headerRow.name = $"{countInt}{headerRow.name}";
                headerRow.transform.parent = this.creditsGrid.transform;
                headerRow.transform.localScale = Vector3.one;
                headerRow.transform.localPosition = Vector3.zero;
                // The category name goes straight into the header's caption label.
                headerRow.transform.Find("caption").GetComponent<UILabel>().text = key;
                headerRow.SetActive(true);
                foreach (XUiC_GALMEVO_Credits.CreditsInfo creditsInfo in this.credits[key])
                {
                    countInt++;
                    GameObject creditRow = UnityEngine.Object.Instantiate<GameObject>(this.normalRowTemplate);
                    creditRow.name = countInt.ToString() + creditRow.name;
                    creditRow.transform.parent = this.creditsGrid.transform;
                    creditRow.transform.localScale = Vector3.one;
                    creditRow.transform.localPosition = Vector3.zero;
                    creditRow.transform.Find("name").GetComponent<UILabel>().text = creditsInfo.Name;
                    creditRow.transform.Find("contribution").GetComponent<UILabel>().text = creditsInfo.Contribution;
                    creditRow.transform.Find("centertext").GetComponent<UILabel>().text = creditsInfo.CenterText;
                    // The divider line shows only when both name and contribution are present; an
                    // entry with only center_text shows none.
                    creditRow.transform.Find("line").gameObject.SetActive(creditsInfo.Name.Length > 0 && creditsInfo.Contribution.Length > 0);
                    creditRow.SetActive(true);
                }
                countInt++;

                // After each category, a blank row cloned from the normal template adds spacing,
                // with all labels empty and no line.
                GameObject spacerRow = UnityEngine.Object.Instantiate<GameObject>(this.normalRowTemplate);
                spacerRow.name = countInt.ToString() + spacerRow.name;
                spacerRow.transform.parent = this.creditsGrid.transform;
                spacerRow.transform.localScale = Vector3.one;
                spacerRow.transform.localPosition = Vector3.zero;
                spacerRow.transform.Find("name").GetComponent<UILabel>().text = "";
                spacerRow.transform.Find("contribution").GetComponent<UILabel>().text = "";
                spacerRow.transform.Find("centertext").GetComponent<UILabel>().text = "";
                spacerRow.transform.Find("line").gameObject.SetActive(false);
                spacerRow.SetActive(true);
            }
            // Lays out all the new children of the grid once every row exists.
            this.creditsGrid.GetComponent<UIGrid>().Reposition();
        }       

        #endregion

        #region Credit Xui

        private XUiV_Grid creditsGridXui;

        private Transform creditsGrid;

        private GameObject headerRowTemplate;

        private GameObject normalRowTemplate;

        private bool toRefresh;

        private int startPos;

        #endregion

        #region List Credits

        private Dictionary<string, List<CreditsInfo>> credits;

        private List<string> categories;

        private bool customCreditsFirst = false;

        #endregion

        #region New Credits location

        private readonly List<string> customCreditsBase = new List<string>();

        private readonly List<string> customNewCredits = new List<string>();

        #endregion

        #region Credits struct

        /// <summary>
        /// One credit line; LoadCredits fills each field from an attribute and never leaves one
        /// null.
        /// </summary>
        protected struct CreditsInfo
        {
            public string Name;

            public string Contribution;

            public string CenterText;
        }

        #endregion
    }
}
