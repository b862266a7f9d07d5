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

            this.credigtsGridXui = base.GetChildById("creditsGrid").ViewComponent as XUiV_Grid;
            this.creditsGrid = this.credigtsGridXui.UiTransform;  
            this.startPos = -this.credigtsGridXui.Size.y;
            this.creditsGrid.localPosition = new Vector3(0f, (float)this.startPos, 0f);

            this.headerRowTemplate = this.GetChildById("headerRowTemplate").ViewComponent.UiTransform.gameObject;     
            this.normalRowTemplate = this.GetChildById("normalRowTemplate").ViewComponent.UiTransform.gameObject;
        }

        public override void OnOpen()
        {
            base.OnOpen();
            base.RefreshBindings(false);

            this.headerRowTemplate.SetActive(false);
            this.normalRowTemplate.SetActive(false);

            this.FileCredits();
            this.LoadCredits();

            this.toRefresh = true;
        }      

        public override void OnClose()
        {
            base.OnClose();
            this.creditsGrid.localPosition = new Vector3(0f, (float)this.startPos, 0f);
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            if (this.toRefresh)
            {
                this.creditsGrid.localPosition = new Vector3(0f, (float)this.startPos, 0f);
                this.toRefresh = false;
            }
            else
            {
                //Litle hardcoded speed 
                this.creditsGrid.localPosition += new Vector3(0f, (float)40f * _dt, 0f);
            }
        }

        public override bool ParseAttribute(string _name, string _value, XUiController _parent)
        {
            switch (_name)
            {
                case "additional_credits":
                    string[] array = _value.Split(new char[]
                    {
                    ','
                    });
                    for (int j = 0; j < array.Length; j++)
                    {
                        string text2 = array[j].Trim();

                        if (text2.Length > 0)
                        {
                            this.customCreditsBase.Add(text2);
                        }
                    }
                    return true;
                case "first_my_credits":
                    this.Has_list = StringParsers.ParseBool(_value, 0, -1, true);
                    return true;
            }            
            return base.ParseAttribute(_name, _value, _parent);
        }

        #endregion

        #region Credits  

        private void FileCredits()
        {         
            if (this.Has_list)
            {
                //Add credits to the list first
                foreach (string rewrite in this.customCreditsBase)
                {
                    string patch = YE_FindDirectories.PatchModPathString(rewrite);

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
                foreach (string rewrite in this.customCreditsBase)
                {
                    string patch = YE_FindDirectories.PatchModPathString(rewrite);

                    if ((patch != null) && (YE_FindDirectories.GetPatchExists(patch) != null))
                    {
                        this.customNewCredits.Add(YE_FindDirectories.GetPatchExists(patch));
                    }
                }
            }     
        } 

        protected void LoadCredits()
        {
            if (this.credits != null)
            {
                return;
            }

            this.credits = new Dictionary<string, List<XUiC_GALMEVO_Credits.CreditsInfo>>();
            this.categories = new List<string>();

            if (this.customNewCredits.Count > 0)
            {
                foreach (string credit in this.customNewCredits)
                {
                    XDocument xdoc = XDocument.Load(credit);
                    foreach (XElement credits in xdoc.Root.Elements())
                    {
                        string name = credits.GetAttribute("name");
                        List<XUiC_GALMEVO_Credits.CreditsInfo> category = new List<XUiC_GALMEVO_Credits.CreditsInfo>();

                        foreach (XElement nex in credits.Elements())
                        {
                            CreditsInfo credit2;
                            credit2 = default(XUiC_GALMEVO_Credits.CreditsInfo);

                            if (nex.GetAttribute("name") != null)
                            {
                                credit2.Name = nex.GetAttribute("name");
                            }
                            else
                            {
                                credit2.Name = "";
                            }

                            if (nex.GetAttribute("center_text") != null)
                            {
                                credit2.CenterText = nex.GetAttribute("center_text");
                            }
                            else
                            {
                                credit2.CenterText = "";
                            }

                            if (nex.GetAttribute("contribution") != null)
                            {
                                credit2.Contribution = nex.GetAttribute("contribution");
                            }
                            else
                            {
                                credit2.Contribution = "";
                            }

                            category.Add(credit2);
                        }                                              
                        if (!this.credits.ContainsKey(name))
                        {
                            this.categories.Add(name);
                            this.credits.Add(name, category);
                        }
                        else
                        {
                            Debug.LogWarning("Please the names of the categories do not have to be repeated, The name already exists: '" + name + "' It is repeated in: " + credit);
                        }                       
                    }
                }
            }

            //Finally add other special lines
            int countInt = 1000;
            for (int k = 0; k < this.categories.Count; k++)
            {
                countInt++;
                string key = this.categories[k];

                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.headerRowTemplate);
                gameObject.name = $"{countInt}{gameObject.name}";
                gameObject.transform.parent = this.creditsGrid.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.Find("caption").GetComponent<UILabel>().text = key;
                gameObject.SetActive(true);
                foreach (XUiC_GALMEVO_Credits.CreditsInfo creditsInfo in this.credits[key])
                {
                    countInt++;
                    GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.normalRowTemplate);
                    gameObject2.name = countInt.ToString() + gameObject2.name;
                    gameObject2.transform.parent = this.creditsGrid.transform;
                    gameObject2.transform.localScale = Vector3.one;
                    gameObject2.transform.localPosition = Vector3.zero;
                    gameObject2.transform.Find("name").GetComponent<UILabel>().text = creditsInfo.Name;
                    gameObject2.transform.Find("contribution").GetComponent<UILabel>().text = creditsInfo.Contribution;
                    gameObject2.transform.Find("centertext").GetComponent<UILabel>().text = creditsInfo.CenterText;
                    gameObject2.transform.Find("line").gameObject.SetActive(creditsInfo.Name.Length > 0 && creditsInfo.Contribution.Length > 0);
                    gameObject2.SetActive(true);
                }
                countInt++;

                GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(this.normalRowTemplate);
                gameObject3.name = countInt.ToString() + gameObject3.name;
                gameObject3.transform.parent = this.creditsGrid.transform;
                gameObject3.transform.localScale = Vector3.one;
                gameObject3.transform.localPosition = Vector3.zero;
                gameObject3.transform.Find("name").GetComponent<UILabel>().text = "";
                gameObject3.transform.Find("contribution").GetComponent<UILabel>().text = "";
                gameObject3.transform.Find("centertext").GetComponent<UILabel>().text = "";
                gameObject3.transform.Find("line").gameObject.SetActive(false);
                gameObject3.SetActive(true);
            }
            this.creditsGrid.GetComponent<UIGrid>().Reposition();
        }       

        #endregion

        #region Credit Xui

        private XUiV_Grid credigtsGridXui;

        private Transform creditsGrid;

        private GameObject headerRowTemplate;

        private GameObject normalRowTemplate;

        private bool toRefresh;

        private int startPos;

        #endregion

        #region List Credits

        private Dictionary<string, List<CreditsInfo>> credits;

        private List<string> categories;

        private bool Has_list = false;

        #endregion

        #region New Credits location

        private readonly List<string> customCreditsBase = new List<string>();

        private readonly List<string> customNewCredits = new List<string>();

        #endregion

        #region Credits struct

        protected struct CreditsInfo
        {
            public string Name;

            public string Contribution;

            public string CenterText;
        }

        #endregion
    }
}
