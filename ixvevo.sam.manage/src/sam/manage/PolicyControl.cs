/*
 * Builds one policy setting as a table row: a right-aligned name label, an input chosen by
 * ControlType (1 drop-down, 2 text box, 3 check box, 4 read-only label), optional italic help text
 * and, except for check boxes, a no-override check box. The constructor stores name, type, ID and
 * help text in ViewState first because CreateChildControls reads them. It then creates the
 * children and only afterwards fills them, so FillData always finds the input it targets.
 * SelectedValue reads the result back per type. Check boxes can drive other fields through
 * RegisterChild, which appends script to the request's EventScript that OnLoad wraps into a
 * setChildControls function registered once per page.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ixvevo.sam.manage
{
    /// <summary>
    /// Acts as a naming container, so each instance's children get distinct client IDs even though
    /// every input uses the ID policyControl and every no-override box uses noOverride. Implements
    /// IValidator so it can be placed in Page.Validators when RequireSelection is set.
    /// </summary>
    public class PolicyControl : Control, INamingContainer, IValidator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PolicyControl(string ControlID, string ControlName, int ControlNeeded, string SelectedValue, ArrayList AvailValues, string HelpText, bool NoOverride)
        {
            // Name, ControlType and HelpText must be set before EnsureChildControls below, because
            // CreateChildControls builds the label text, picks the input type and adds help from
            // them. For example, ControlNeeded 3 is stored as the string "3" and yields a check
            // box.
            Name = ControlName;
            ControlType = ControlNeeded.ToString();
            this.controlID = ControlID;
            this.HelpText = HelpText;

            // Creating the children inside the constructor means the input for the chosen type
            // exists before FillData runs, even before the control is added to a page.
            EnsureChildControls();
            FillData(AvailValues, SelectedValue, NoOverride);
        }

        /// <summary>
        /// The control renders as a bare TableRow with two or three cells.
        /// </summary>
        protected TableRow holdingTable;
        public DropDownList dropdownList;
        public TextBox textBox;
        public CheckBox checkBox;
        public LiteralControl literal;
        public Label help;
        public Label label;
        /// <summary>
        /// Stays null for check-box policies (type 3), so code that touches it checks for null
        /// first.
        /// </summary>
        private CheckBox overrideBox;
        private string controlID;
        /// <summary>
        /// Copied from the input child's ClientID when that child is created. It is returned by the
        /// ClientID override and used as the element name in the generated script.
        /// </summary>
        private string clientID;
        private Label controlLabel;

        protected bool isValid;

        protected void InternalSelectedIndexChanged(object Sender, EventArgs e)
        {

        }

        #region Public Properties
        public string ControlID
        {
            get { return controlID; }
            set { controlID = value; }
        }

        /// <summary>
        /// Meaningful only when ControlType is "1", because only then does dropdownList exist.
        /// </summary>
        public bool AutoPostBack
        {
            get
            {
                return dropdownList.AutoPostBack;
            }
            set
            {
                EnsureChildControls();
                dropdownList.AutoPostBack = value;
            }
        }

        /// <summary>
        /// Like Name, ControlType, HelpText and WarningText below, this is backed by ViewState. A
        /// null assignment is ignored and keeps the previous value, and an unset value reads as the
        /// empty string.
        /// </summary>
        public string Selection
        {
            get
            {
                if (ViewState["Selection"] != null)
                    return (ViewState["Selection"].ToString());
                else
                    return "";
            }
            set
            {
                if (value != null)
                    ViewState["Selection"] = value.ToString();
            }
        }

        public string Name
        {
            get
            {
                if (ViewState["Name"] != null)
                    return (ViewState["Name"].ToString());
                else
                    return "";
            }
            set
            {
                if (value != null)
                    ViewState["Name"] = value.ToString();
            }
        }

        /// <summary>
        /// Held as a string, so every check compares against "1" to "4". Any other value produces
        /// no input, no clientID and an empty SelectedValue.
        /// </summary>
        public string ControlType
        {
            get
            {
                if (ViewState["ControlType"] != null)
                    return (ViewState["ControlType"].ToString());
                else
                    return "";
            }
            set
            {
                if (value != null)
                    ViewState["ControlType"] = value.ToString();
            }
        }

        public string HelpText
        {
            get
            {
                if (ViewState["HelpText"] != null)
                    return (ViewState["HelpText"].ToString());
                else
                    return "";
            }
            set
            {
                if (value != null)
                    ViewState["HelpText"] = value.ToString();
            }
        }

        public string WarningText
        {
            get
            {
                if (ViewState["WarningText"] != null)
                    return (ViewState["WarningText"].ToString());
                else
                    return "";
            }
            set
            {
                if (value != null)
                    ViewState["WarningText"] = value.ToString();
            }
        }

        /// <summary>
        /// Use dynamic scripts to set Enable and Disable properties. Kept in the current request's
        /// items, so each request builds its own script.
        /// </summary>
        public static string EventScript
        {
            get { return (string)HttpContext.Current.Items["PolicyControl.EventScript"] ?? ""; }
            set { HttpContext.Current.Items["PolicyControl.EventScript"] = value; }
        }

        /// <summary>
        /// Returns the inner input's client ID rather than this container's own, so script and the
        /// element name lookup target the actual form field.
        /// </summary>
        public override string ClientID
        {
            get
            {
                return clientID;
            }
        }

        /// <summary>
        /// Exposes the drop-down's item list. EnsureChildControls guarantees the list exists for
        /// type 1.
        /// </summary>
        public ListItemCollection Items
        {
            get
            {
                EnsureChildControls();
                return dropdownList.Items;
            }
        }

        /// <summary>
        /// Reads false until it has been set. Setting it stores the value as a string and
        /// immediately toggles the children through EnableControl.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return (ViewState["Enabled"] != null && Boolean.Parse(ViewState["Enabled"].ToString()));
            }
            set
            {

                ViewState["Enabled"] = value.ToString();
                EnableControl(value);
            }
        }

        /// <summary>
        /// Converts the input into the string stored for the policy. A drop-down gives its value, a
        /// text box its text, and a check box "1" or "0". Label-only (type 4) and unknown types
        /// give an empty string.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                // Return proper value from control types
                if (ControlType == "1")
                    return dropdownList.SelectedValue;
                else if (ControlType == "2")
                        return textBox.Text;
                else if (ControlType == "3")
                {
                    if (!checkBox.Checked)
                        return "0";
                    else
                        return "1";
                }
                else if (ControlType == "4")
                    return "";
                else
                    return "";
            }
        }

        /// <summary>
        /// IsValid property is defined by implementing the IValidator interface.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// AddEmptySelection and AddNASelection are mutually exclusive: setting one to true writes
        /// false to the other. Setting false does not touch the other, so the two setters never
        /// call each other in a loop.
        /// </summary>
        public bool AddEmptySelection
        {
            get
            {
                object em = ViewState["EmptySelection"];
                return (em == null) ? false : Boolean.Parse(em.ToString());
            }
            set
            {
                ViewState["EmptySelection"] = value;
                if (value == true)
                    AddNASelection = false;
            }
        }
        public bool AddNASelection
        {
            get
            {
                object em = ViewState["NASelection"];
                return (em == null) ? false : Boolean.Parse(em.ToString());
            }
            set
            {
                ViewState["NASelection"] = value;
                if (value == true)
                    AddEmptySelection = false;
            }
        }
        /// <summary>
        /// When true, OnLoad and UpdateProperties add this control to Page.Validators.
        /// </summary>
        public bool RequireSelection
        {
            get
            {
                object em = ViewState["RequireSelection"];
                return (em == null) ? false : (bool)em;
            }
            set
            {
                ViewState["RequireSelection"] = (value);
            }
        }

        public string ErrorMessage
        {
            get
            {
                object em = ViewState["ErrorMessage"];
                if (em == null)
                    return string.Empty;
                return (string)em;
            }
            set
            {
                ViewState["ErrorMessage"] = value;
            }
        }
        #endregion

        #region Life Cycle
        /// <summary>
        /// Registers for validation only if RequireSelection is already true at load; later changes
        /// go through UpdateProperties.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (RequireSelection)
                this.Page.Validators.Add(this);

             // The script is built per instance from this control's ClientID and the current
             // EventScript. Because the key is fixed, only the first instance to load on a page
             // gets its version registered, and the function reflects whatever EventScript holds
             // at that moment.
             string ScriptStr = "<script language=\"javascript\"> function setChildControls(thisID){\n";
                ScriptStr += "var clientIds = \"" + ClientID + "\";\n" +
                         "if (clientIds != null && clientIds != \"\")\n" +
                         "{var arElements = document.getElementsByTagName(\"input\");\n" +
                         "var i=0;\n" +
                         "for(i=0; i< arElements.length; i++){\n" +
                             EventScript +
                         "}}\n" +
                     "}\n" +
                 "</script>";

            if (!this.Page.IsClientScriptBlockRegistered("SetChildControls"))
            {
                this.Page.RegisterClientScriptBlock("SetChildControls", ScriptStr);
            }
        }

        /// <summary>
        /// Toggles Enabled on the label, the input, the help text and the no-override box. It also
        /// writes an inProtocol attribute of 1 or 0 on the input so the rendered element carries
        /// the state. It uses controlLabel without a null check, so it relies on
        /// CreateChildControls having run, which the constructor ensures.
        /// </summary>
        private void EnableControl(bool value)
        {
            controlLabel.Enabled = value;
            int ienabled = (value ? 1 : 0);
            //dropdownlist
            if (ControlType == "1")
            {
                this.dropdownList.Enabled = value;
                this.dropdownList.Attributes.Add("inProtocol", ienabled.ToString());
            }
            // textbox
            else if (ControlType == "2")
            {
                this.textBox.Enabled = value;
                this.textBox.Attributes.Add("inProtocol", ienabled.ToString());
            }
            //checkbox
            else if (ControlType == "3")
            {
                this.checkBox.Enabled = value;
                this.checkBox.Attributes.Add("inProtocol", ienabled.ToString());
            }
            else if (ControlType == "4")
            {
                label.Enabled = value;
                label.Attributes.Add("inProtocol", ienabled.ToString());                
            }
            if(help != null)
                help.Enabled = value;
            if(overrideBox != null)
                overrideBox.Enabled = value;

        }
        #endregion

        #region ChildControls
        /// <summary>
        /// Cell widths are 20% for the label, 40% for the input and help text, and 10% for the
        /// no-override box. The input's ClientID is captured into clientID as each input is
        /// created.
        /// </summary>
        protected override void CreateChildControls()
        {
            holdingTable = new TableRow();
            Controls.Add(holdingTable);
            holdingTable.ID = "Holder";
            //Label
            TableCell LabelCell = new TableCell();
            holdingTable.Cells.Add(LabelCell);
            LabelCell.Width = Unit.Percentage(20);
            LabelCell.HorizontalAlign = HorizontalAlign.Right;
            Label lbl = new Label();
            // The label text is fixed from Name at creation; later changes to Name do not update
            // it.
            lbl.Text = Name + ":&nbsp;&nbsp;";
            
            LabelCell.Controls.Add(lbl);
            controlLabel = lbl;

            TableCell policyControlCell = new TableCell();
            holdingTable.Cells.Add(policyControlCell);
            policyControlCell.Width = Unit.Percentage(40);
            //Control 
            if (this.ControlType == "1")
            {
                dropdownList = new DropDownList();
                dropdownList.ID = "policyControl";
                policyControlCell.Controls.Add(dropdownList);
                dropdownList.SelectedIndexChanged += new EventHandler(InternalSelectedIndexChanged);
                dropdownList.Width = Unit.Percentage(90);
                clientID = dropdownList.ClientID;
                // fieldid ties the rendered element to its policy ID. The no-override box gets the
                // same fieldid, so both elements of a row share it.
                if (controlID != "")
                    this.dropdownList.Attributes.Add("fieldid", controlID);
                // A change calls the client function EnableNooverride with the element. Check
                // boxes get no such handler because they have no no-override box.
                dropdownList.Attributes.Add("onchange", "javascript:EnableNooverride(this);");
                // View state is off for the list, so its items must be refilled on every request,
                // which the constructor does through FillData.
                dropdownList.EnableViewState = false;
            }
            else if (ControlType == "2")
            {
                this.textBox = new TextBox();
                // Text values are limited to 128 characters in the browser.
                textBox.MaxLength = 128;
                textBox.ID = "policyControl";
                policyControlCell.Controls.Add(textBox);
                textBox.Width = Unit.Percentage(40);
                clientID = textBox.ClientID;
                if (controlID != "")
                    this.textBox.Attributes.Add("fieldid", controlID);
                this.textBox.Attributes.Add("onchange", "javascript:EnableNooverride(this);");
            }
            else if (ControlType == "3")
            {
                this.checkBox = new CheckBox();
                checkBox.ID = "policyControl";
                policyControlCell.Controls.Add(this.checkBox);
                clientID = checkBox.ClientID;
                if (controlID != "")
                    checkBox.Attributes.Add("fieldid", controlID);
            }
            else if (ControlType == "4")
            {
                label = new Label();
                this.label.Text = this.HelpText;
                label.ID = "policyControl";
                policyControlCell.Controls.Add(this.label);
                clientID = this.label.ClientID;
                if (controlID != "")
                    this.label.Attributes.Add("fieldid", controlID);
                // Type 4 shows HelpText as its own content, which is why the separate italic help
                // label below is skipped for it.
                this.label.Attributes.Add("name", "policyControl");                
            }
            if (this.HelpText.Trim().Length > 0 && ControlType != "4")
            {
                help = new Label();
                help.Text = "&nbsp;<i>" + this.HelpText + "</i>";
                policyControlCell.Controls.Add(help);
            }

            // Only add this if the entry is not a checkbox
            if (ControlType != "3")
            {
                // Check boxes (type 3) get no no-override cell, so their row has only two cells
                // and overrideBox stays null.
                TableCell nooverrideCell = new TableCell();
                holdingTable.Cells.Add(nooverrideCell);
                nooverrideCell.Width = Unit.Percentage(10);
                nooverrideCell.HorizontalAlign = HorizontalAlign.Center;
                //Nooverride
                overrideBox = new CheckBox();
                overrideBox.ID = "noOverride";
                nooverrideCell.Controls.Add(overrideBox);
                if (controlID != "")
                    overrideBox.Attributes.Add("fieldid", controlID);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Type 1 builds list items from DataRowView entries, showing the Value column and
        /// submitting EngValue, then selects the entry matching SelectedValue. Every element of al
        /// must be a DataRowView, or the cast throws. Types 2 and 3 are set only when SelectedValue
        /// is non-empty, and type 3 checks the box only for exactly "1". Type 4 records the value
        /// as a value attribute on the label.
        /// </summary>
        protected void FillData(ArrayList al, string SelectedValue, bool NoOverride)
        {
            if (this.ControlType == "1" && al != null)
            {
                for (int i = 0; i < al.Count; i++)
                {
                    DataRowView drv = (DataRowView)al[i];
                    ListItem newItem = new ListItem(drv["Value"].ToString(), drv["EngValue"].ToString());
                    Items.Add(newItem);
                }

                dropdownList.ClearSelection();
                // FindItemByValue returns 0 when nothing matches, so an unknown or empty value
                // selects the first item. For example, items with EngValue "ON" and "OFF" and a
                // SelectedValue of "off" select index 1.
                dropdownList.SelectedIndex = this.FindItemByValue(Items, SelectedValue);
            }
            else if (SelectedValue != "" && this.ControlType == "2" && textBox != null)
            {
                textBox.Text = SelectedValue;
            }
            else if (SelectedValue != "" && this.ControlType == "3" && checkBox != null)
            {
                checkBox.Checked = (SelectedValue == "1");                
            }
            else if (this.ControlType == "4" && label != null)
            {
                label.Attributes.Add("value", SelectedValue);
            }
            // Applies to every type that has a no-override box, whichever branch ran above.
            if (overrideBox != null)
            {
                overrideBox.Checked = NoOverride;
            }
        }


        /// <summary>
        /// Performs a case-insensitive linear search on item values. SelectedValue must not be
        /// null, because ToUpper is called on it for each item.
        /// </summary>
        private int FindItemByValue(ListItemCollection colItems, string SelectedValue)
        {
            for (int iIndex = 0; iIndex < colItems.Count; iIndex++)
            {
                if (colItems[iIndex].Value.ToUpper() == SelectedValue.ToUpper())
                {
                    return iIndex;
                }
            }
            return 0;
        }

        #endregion

        #region IValidator
        public void Validate()
        {
        }



        protected void ShowErrorMessage()
        {
        }
        #endregion

        /// <summary>
        /// Add who attribute name and value to select tag
        /// </summary>
        /// <param name="AttributeName"></param>
        /// <param name="AttributeValue"></param>
        public void AddAttribute(string AttributeName, string AttributeValue)
        {
            // Targets the drop-down only; dropdownList is null for other control types.
            this.dropdownList.Attributes.Add(AttributeName, AttributeValue);
        }

        /// <summary>
        /// Update the validators collection.
        /// </summary>
        public void UpdateProperties()
        {
            // Keeps Page.Validators in step when RequireSelection changes after OnLoad has already
            // run.
            if (RequireSelection)
            {
                this.Page.Validators.Add(this);
            }
            else
            {
                this.Page.Validators.Remove(this);
            }
        }


        public static void ResetControls()
        {
            // EventScript is kept per request. Clearing it before children are registered keeps
            // fragments from an earlier build in the same request out of the new script.
            PolicyControl.EventScript = "";
        }

        /// <summary>
        /// Acts only on check-box policies. It adds a single onclick handler that calls
        /// setChildControls with this ControlID, skipping it if an onclick handler already exists
        /// so repeated calls do not stack handlers. It then appends one script fragment per child
        /// to the request's EventScript.
        /// </summary>
        public void RegisterChild(string ChildControlID, string EnableChildValue)
        {
           
            bool flag = false;
            if (ControlType == "3")
            {
                foreach (string name in checkBox.Attributes.Keys)
                {
                    if (name == "onclick")
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                    checkBox.Attributes.Add("onclick", "javascript:setChildControls(" + ControlID + ");");
                // A value of "1" becomes the JavaScript literal true and anything else becomes
                // false; the fragment compares it with the element's checked state.
                if (EnableChildValue == "1")
                    EnableChildValue = "true";
                else
                    EnableChildValue = "false";

                // For each element found by name, the fragment checks that the parent's fieldid
                // equals this ControlID and that thisID is 0 or this ControlID. It then calls
                // EnableChildControl with 1 when the checked state equals EnableChildValue, else
                // 0. CheckBox attributes render on its wrapping span, hence parentNode. For
                // example, ControlID 12, child 15 and value "1" mean ticking enables field 15 and
                // unticking disables it.
                PolicyControl.EventScript = PolicyControl.EventScript + "if (arElements[i].parentNode != \"undefined\" && arElements[i].parentNode != null)\n{\n" +
                "if ((arElements[i].parentNode.getAttribute(\"fieldid\") == " + ControlID +
                ") && (thisID == 0 || thisID == " + ControlID + ")){\n" +
                "if (arElements[i].checked == " + EnableChildValue + ")\n" +
                "EnableChildControl(" + ChildControlID + ", 1);\n" +
                "else \n" +
                "EnableChildControl(" + ChildControlID + ", 0);}\n}";
            }
        }
    }
}
