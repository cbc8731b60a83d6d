/*
 * Builds a fixed catalogue of label merge fields, grouped by category, and shows it as a two-level
 * Windows Forms tree. PopulateTreeView clears the given tree and calls PopulateMergeFieldLists. It
 * then turns each Category in the static AllLists into a top-level node, and each of that
 * category's PatientField entries into a child node whose Tag carries the token text. AllLists is
 * static and shared by every caller: the first PopulateMergeFieldLists call fills it, and later
 * trees reuse it without adding duplicates. The order in which categories and fields are added is
 * the order the tree shows.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuickLabelsDll {
    /// <summary>
    /// Has only static members; the nested types describe the data, and the two static methods
    /// build and display it.
    /// </summary>
    public class MergeFieldTree {
        ///<summary>List of merge fields for Patient.</summary>
        public static readonly List<PatientField> PatientList = new List<PatientField>();
        ///<summary>List of merge fields for Appointment.</summary>
        public static readonly List<PatientField> AppointmentList = new List<PatientField>();
        ///<summary>List of merge fields for Referred By Patient.</summary>
        public static readonly List<PatientField> ReferredByPatientList = new List<PatientField>();
        ///<summary>List of merge fields for Referred By Dr/Other.</summary>
        public static readonly List<PatientField> ReferredByDrOtherList = new List<PatientField>();
        ///<summary>List of merge fields for Referred To.</summary>
        public static readonly List<PatientField> ReferredToList = new List<PatientField>();
        ///<summary>List of merge fields for Employer.</summary>
        public static readonly List<PatientField> EmployerList = new List<PatientField>();
        ///<summary>List of merge fields for Provider.</summary>
        public static readonly List<PatientField> ProviderList = new List<PatientField>();
        ///<summary>List of merge fields for Dental Insurance.</summary>
        public static readonly List<PatientField> DentalInsuranceList = new List<PatientField>();
        ///<summary>List of merge fields for Medical Insurance.</summary>
        public static readonly List<PatientField> MedicalInsuranceList = new List<PatientField>();
        ///<summary>List of merge fields for Practice.</summary>
        public static readonly List<PatientField> PracticeList = new List<PatientField>();
        ///<summary>List of ell merge field lists.  Used for containing all the lists into one list, for managing much easier in the tree.</summary>
        public static readonly List<Category> AllLists = new List<Category>();

        /// <summary>
        /// One tree group: CategoryType records which ECategory the group is, Title becomes the
        /// top-level node text, and List holds the fields shown beneath it in insertion order.
        /// </summary>
        public class Category {
            public ECategory CategoryType { get; set; }
            public string Title { get; set; }
            /// <summary>
            /// Starts as an empty list, so PopulateMergeFieldLists can add fields right after the
            /// object initializer; a category left with no fields would appear as a node with no
            /// children.
            /// </summary>
            public List<PatientField> List { get; set; } = new List<PatientField>();
        }

        /// <summary>
        /// A single merge field: a display name for the tree, and the token text that ends up in
        /// the child node's Tag. Display names repeat across categories ("First Name", "Phone",
        /// "City, ST Zip"), so only the token, with a category prefix such as RefTo_ or Emp_, tells
        /// those fields apart.
        /// </summary>
        public class PatientField {
            public string PatientFieldName { get; set; }
            /// <summary>
            /// May hold several placeholders plus literal text: the first Patient entry joins
            /// &lt;&lt;Title&gt;&gt;, &lt;&lt;FName&gt;&gt;, &lt;&lt;MI&gt;&gt; and
            /// &lt;&lt;LName&gt;&gt; with single spaces, and the comma forms put a literal ", "
            /// after &lt;&lt;LName&gt;&gt;.
            /// </summary>
            public string PatientFieldToken { get; set; }

            public PatientField(string fieldNodeName, string tokenName) {
                PatientFieldName = fieldNodeName;
                PatientFieldToken = tokenName;
            }

            /// <summary>
            /// Leaves both properties null; every entry built in this class uses the two-argument
            /// constructor instead.
            /// </summary>
            public PatientField() {
            }
        }

        /// <summary>
        /// Backed by short, with default numbering from Patient = 0 up to Practice = 13.
        /// PopulateMergeFieldLists builds categories for ten of these values; ContinuingCare,
        /// PaymentAgreement, Billing and FdPaymentPlan get no Category there.
        /// </summary>
        public enum ECategory : short {
            Patient,
            Appointment,
            ContinuingCare,
            ReferredByPatient,
            ReferredByDrOther,
            ReferredTo,
            Employer,
            Provider,
            DentalInsurance,
            MedicalInsurance,
            PaymentAgreement,
            Billing,
            FdPaymentPlan,
            Practice,
        }

        /// <summary>
        /// Rebuilds treeView from scratch. Existing nodes are removed first, so calling it again on
        /// the same control replaces its contents rather than appending. The lists are ensured
        /// before the loop, so the first call on any tree also fills AllLists.
        /// </summary>
        public static void PopulateTreeView(TreeView treeView) {
            treeView.Nodes.Clear();
            PopulateMergeFieldLists();
            foreach(Category category in AllLists) {
                // Top-level nodes get only the category title and keep a null Tag, which lets code
                // reading the selection tell a category node from a field node.
                TreeNode node = new TreeNode(category.Title);
                foreach(PatientField patientField in category.List) {
                    TreeNode subNode = new TreeNode(patientField.PatientFieldName);
                    // The token, not the display name, is stored here, so the selected child's Tag
                    // yields text such as "<<Emp_Phone>>" for the Employer category's Phone entry.
                    subNode.Tag = patientField.PatientFieldToken;
                    node.Nodes.Add(subNode);
                }
                // Collapsed before being added, so each category starts closed and shows only its
                // title. With the data built below, the tree gets ten top-level nodes, for example
                // Patient with 46 children and Appointment with 6.
                node.Collapse();
                treeView.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Fills AllLists only once; the Count check makes later calls return at once, so the
        /// shared static list is never duplicated. The check looks only at AllLists, so anything
        /// added to it elsewhere before the first call would stop these categories from being
        /// built.
        /// </summary>
        public static void PopulateMergeFieldLists() {
            if(AllLists.Count > 0) {
                return;
            }

            // The same category variable is reassigned for each group, so each block must end with
            // AllLists.Add before the next new Category; the order of those Add calls is the
            // tree's top-level order.
            Category category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.Patient,
                Title = "Patient",
            };
            // The eight name formats differ only in word order, in FName versus PrefName, and in
            // whether a leading <<Title>> is present; the four Title variants come first in the
            // tree.
            category.List.Add(new PatientField("Patient Name (Title First M Last)", "<<Title>> <<FName>> <<MI>> <<LName>>"));
            category.List.Add(new PatientField("Patient Name (Title Preferred M Last)", "<<Title>> <<PrefName>> <<MI>> <<LName>>"));
            category.List.Add(new PatientField("Patient Name (Title Last, First M)", "<<Title>> <<LName>>, <<FName>> <<MI>>"));
            category.List.Add(new PatientField("Patient Name (Title Last, Preferred M)", "<<Title>> <<LName>>, <<PrefName>> <<MI>>"));
            category.List.Add(new PatientField("Patient Name (First M Last)", "<<FName>> <<MI>> <<LName>>"));
            category.List.Add(new PatientField("Patient Name (Preferred M Last)", "<<PrefName>> <<MI>> <<LName>>"));
            category.List.Add(new PatientField("Patient Name (Last, First M)", "<<LName>>, <<FName>> <<MI>>"));
            category.List.Add(new PatientField("Patient Name (Last, Preferred M)", "<<LName>>, <<PrefName>> <<MI>>"));
            category.List.Add(new PatientField("Last Name", "<<LName>>"));
            category.List.Add(new PatientField("First Name", "<<FName>>"));
            category.List.Add(new PatientField("MI", "<<MI>>"));
            category.List.Add(new PatientField("Street Address", "<<Street>>"));
            category.List.Add(new PatientField("Street Address 2", "<<Street2>>"));
            category.List.Add(new PatientField("City", "<<City>>"));
            category.List.Add(new PatientField("State", "<<State>>"));
            category.List.Add(new PatientField("Zip Code", "<<Zip>>"));
            category.List.Add(new PatientField("Home Phone", "<<HPhone>>"));
            category.List.Add(new PatientField("Work Phone", "<<WPhone>>"));
            category.List.Add(new PatientField("W.Phone Ext", "<<WExt>>"));
            category.List.Add(new PatientField("SS #", "<<SS>>"));
            category.List.Add(new PatientField("Chart #", "<<Chart>>"));
            category.List.Add(new PatientField("Gender", "<<Gender>>"));
            category.List.Add(new PatientField("Status", "<<Status>>"));
            category.List.Add(new PatientField("Health History", "<<HealthHistory>>"));
            category.List.Add(new PatientField("Family Position", "<<FamPos>>"));
            category.List.Add(new PatientField("Birthdate", "<<Birthdate>>"));
            category.List.Add(new PatientField("Preferred Name", "<<PrefName>>"));
            category.List.Add(new PatientField("First Visit Date", "<<FirstVisit>>"));
            category.List.Add(new PatientField("Last Visit Date", "<<LastVisit>>"));
            category.List.Add(new PatientField("Salutation", "<<Salutation>>"));
            category.List.Add(new PatientField("Title", "<<Title>>"));
            // Tokens are kept as written, including the spaces inside <<Other ID>> and <<Email
            // Address>>; the other tokens in this group have no spaces.
            category.List.Add(new PatientField("Other ID", "<<Other ID>>"));
            category.List.Add(new PatientField("E-mail Address", "<<Email Address>>"));
            category.List.Add(new PatientField("Driver’s License", "<<DriversLicense>>"));
            category.List.Add(new PatientField("Fax #", "<<Fax>>"));
            category.List.Add(new PatientField("Mobile #", "<<Mobile>>"));
            category.List.Add(new PatientField("Other Phone #", "<<OtherPhone>>"));
            category.List.Add(new PatientField("Fee Schedule Name", "<<Fee_Sched>>"));
            // The Guarantor fields sit in the Patient category and use a Guar_ prefix, which keeps
            // them distinct from the patient's own name and address tokens.
            category.List.Add(new PatientField("Guarantor First Name", "<<Guar_FName>>"));
            category.List.Add(new PatientField("Guarantor MI", "<<Guar_MI>>"));
            category.List.Add(new PatientField("Guarantor Last Name", "<<Guar_LName>>"));
            category.List.Add(new PatientField("Guarantor Street Address", "<<Guar_Street>>"));
            category.List.Add(new PatientField("Guarantor Street Address 2", "<<Guar_Street2>>"));
            category.List.Add(new PatientField("Guarantor City", "<<Guar_City>>"));
            category.List.Add(new PatientField("Guarantor State", "<<Guar_State>>"));
            category.List.Add(new PatientField("Guarantor Zip Code", "<<Guar_Zip>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.Appointment,
                Title = "Appointment",
            };
            // Appt_DateTime is a separate token from Appt_Date and Appt_Time, so the combined form
            // appears as its own tree entry.
            category.List.Add(new PatientField("Date", "<<Appt_Date>>"));
            category.List.Add(new PatientField("Time", "<<Appt_Time>>"));
            category.List.Add(new PatientField("Date at Time", "<<Appt_DateTime>>"));
            category.List.Add(new PatientField("Reason", "<<Appt_Reason>>"));
            category.List.Add(new PatientField("Provider", "<<Appt_Provider>>"));
            // This last Appointment entry has no Appt_ prefix, unlike the five before it.
            category.List.Add(new PatientField("Last Missed Appt Date", "<<LastMissedApptDate>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.ReferredByPatient, 
                Title = "Referred By Patient",
            };
            // The three referral categories list the same ten display names in nearly the same
            // order and differ in token prefix: RefByPatient_, RefByDrOther_ and RefTo_. Add1 is
            // paired with the street line, Add2 with the combined city, state and zip line.
            category.List.Add(new PatientField("Last/Ref Name", "<<RefByPatient_Name>>"));
            category.List.Add(new PatientField("First Name", "<<RefByPatient_FName>>"));
            category.List.Add(new PatientField("MI", "<<RefByPatient_MI>>"));
            category.List.Add(new PatientField("Title", "<<RefByPatient_Title>>"));
            category.List.Add(new PatientField("Salutation", "<<RefByPatient_Salutation>>"));
            category.List.Add(new PatientField("Street Address", "<<RefByPatient_Add1>>"));
            category.List.Add(new PatientField("2nd Street Line", "<<RefByPatient_Street2>>"));
            category.List.Add(new PatientField("City, ST Zip", "<<RefByPatient_Add2>>"));
            category.List.Add(new PatientField("Phone", "<<RefByPatient_Phone>>"));
            category.List.Add(new PatientField("E-mail Address", "<<RefByPatient_Email>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.ReferredByDrOther,
                Title = "Referred By Dr/Other",
            };
            category.List.Add(new PatientField("Last/Ref Name", "<<RefByDrOther_Name>>"));
            category.List.Add(new PatientField("First Name", "<<RefByDrOther_FName>>"));
            category.List.Add(new PatientField("MI", "<<RefByDrOther_MI>>"));
            category.List.Add(new PatientField("Title", "<<RefByDrOther_Title>>"));
            category.List.Add(new PatientField("Salutation", "<<RefByDrOther_Salutation>>"));
            category.List.Add(new PatientField("Street Address", "<<RefByDrOther_Add1>>"));
            category.List.Add(new PatientField("2nd Street Line", "<<RefByDrOther_Street2>>"));
            category.List.Add(new PatientField("City, ST Zip", "<<RefByDrOther_Add2>>"));
            category.List.Add(new PatientField("Phone", "<<RefByDrOther_Phone>>"));
            category.List.Add(new PatientField("E-mail Address", "<<RefByDrOther_Email>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.ReferredTo,
                Title = "Referred To",
            };
            category.List.Add(new PatientField("Last/Ref Name", "<<RefTo_Name>>"));
            category.List.Add(new PatientField("First Name", "<<RefTo_FName>>"));
            category.List.Add(new PatientField("MI", "<<RefTo_MI>>"));
            category.List.Add(new PatientField("Title", "<<RefTo_Title>>"));
            category.List.Add(new PatientField("Salutation", "<<RefTo_Salutation>>"));
            category.List.Add(new PatientField("Street Address", "<<RefTo_Add1>>"));
            category.List.Add(new PatientField("2nd Line Street", "<<RefTo_Street2>>"));
            category.List.Add(new PatientField("City, ST Zip", "<<RefTo_Add2>>"));
            category.List.Add(new PatientField("Phone", "<<RefTo_Phone>>"));
            category.List.Add(new PatientField("E-mail Address", "<<RefTo_Email>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.Employer,
                Title = "Employer",
            };
            category.List.Add(new PatientField("Name", "<<Emp_Name>>"));
            category.List.Add(new PatientField("Street Address", "<<Emp_Add1>>"));
            category.List.Add(new PatientField("2nd Street Line", "<<Emp_Street2>>"));
            category.List.Add(new PatientField("City, ST Zip", "<<Emp_Add2>>"));
            category.List.Add(new PatientField("Phone", "<<Emp_Phone>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.Provider,
                Title = "Provider",
            };
            // The first provider uses the Prov_ prefix and the second uses Prov2_; only the first
            // provider has an ID entry.
            category.List.Add(new PatientField("Prov1 Name", "<<Prov_Name>>"));
            category.List.Add(new PatientField("Prov1 Title", "<<Prov_Title>>"));
            category.List.Add(new PatientField("Prov1 ID", "<<Prov_ID>>"));
            category.List.Add(new PatientField("Prov2 Name", "<<Prov2_Name>>"));
            category.List.Add(new PatientField("Prov2 Title", "<<Prov2_Title>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.DentalInsurance, 
                Title = "Dental Insurance", 
            };
            // Pr entries map to PIns_ tokens and Sc entries to SIns_ tokens; the two halves list
            // the same nine fields in the same order, giving 18 children.
            category.List.Add(new PatientField("Pr Ins Name", "<<PIns_Name>>"));
            category.List.Add(new PatientField("Pr Group Name", "<<PIns_GroupName>>"));
            category.List.Add(new PatientField("Pr Group Number", "<<PIns_GroupNumber>>"));
            category.List.Add(new PatientField("Pr Street Address", "<<PIns_Address>>"));
            category.List.Add(new PatientField("Pr Street Address2", "<<PIns_Address2>>"));
            category.List.Add(new PatientField("Pr City, ST Zip", "<<PIns_CitySTZip>>"));
            category.List.Add(new PatientField("Pr Phone", "<<PIns_Phone>>"));
            category.List.Add(new PatientField("Pr Phone Ext", "<<PIns_PhoneExt>>"));
            category.List.Add(new PatientField("Pr Contact", "<<PIns_Contact>>"));
            category.List.Add(new PatientField("Sc Ins Name", "<<SIns_Name>>"));
            category.List.Add(new PatientField("Sc Group Name", "<<SIns_GroupName>>"));
            category.List.Add(new PatientField("Sc Group Number", "<<SIns_GroupNumber>>"));
            category.List.Add(new PatientField("Sc Street Address", "<<SIns_Address>>"));
            category.List.Add(new PatientField("Sc Street Address2", "<<SIns_Address2>>"));
            category.List.Add(new PatientField("Sc City, ST Zip", "<<SIns_CitySTZip>>"));
            category.List.Add(new PatientField("Sc Phone", "<<SIns_Phone>>"));
            category.List.Add(new PatientField("Sc Phone Ext", "<<SIns_PhoneExt>>"));
            category.List.Add(new PatientField("Sc Contact", "<<SIns_Contact>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.MedicalInsurance,
                Title = "Medical Insurance",
            };
            // Medical tokens put a Med_ prefix in front of the dental PIns_ and SIns_ names, so no
            // medical token equals a dental one. This group has eight fields per plan and no group
            // number entry, giving 16 children.
            category.List.Add(new PatientField("Pr Ins Name", "<<Med_PIns_Name>>"));
            category.List.Add(new PatientField("Pr Group Name", "<<Med_PIns_GroupName>>"));
            category.List.Add(new PatientField("Pr Street Address", "<<Med_PIns_Address>>"));
            category.List.Add(new PatientField("Pr Street Address2", "<<Med_PIns_Address2>>"));
            category.List.Add(new PatientField("Pr City, ST Zip", "<<Med_PIns_CitySTZip>>"));
            category.List.Add(new PatientField("Pr Phone", "<<Med_PIns_Phone>>"));
            category.List.Add(new PatientField("Pr Phone Ex", "<<Med_PIns_PhoneExt>>"));
            category.List.Add(new PatientField("Pr Contact", "<<Med_PIns_Contact>>"));
            category.List.Add(new PatientField("Sc Ins Name", "<<Med_SIns_Name>>"));
            category.List.Add(new PatientField("Sc Group Name", "<<Med_SIns_GroupName>>"));
            category.List.Add(new PatientField("Sc Street Address", "<<Med_SIns_Address>>"));
            category.List.Add(new PatientField("Sc Street Address2", "<<Med_SIns_Address2>>"));
            category.List.Add(new PatientField("Sc City, ST Zip", "<<Med_SIns_CitySTZip>>"));
            category.List.Add(new PatientField("Sc Phone", "<<Med_SIns_Phone>>"));
            category.List.Add(new PatientField("Sc Phone Ext", "<<Med_SIns_PhoneExt>>"));
            category.List.Add(new PatientField("Sc Contact", "<<Med_SIns_Contact>>"));
            AllLists.Add(category);

            category = new Category() { 
                CategoryType = MergeFieldTree.ECategory.Practice,
                Title = "Practice",
            };
            // Added last, so Practice is the bottom node of the tree.
            category.List.Add(new PatientField("Name", "<<Practice_Name>>"));
            category.List.Add(new PatientField("Street Address", "<<Practice_Address>>"));
            category.List.Add(new PatientField("Street Address2", "<<Practice_Address2>>"));
            category.List.Add(new PatientField("City, ST Zip", "<<Practice_CitySTZip>>"));
            category.List.Add(new PatientField("Phone", "<<Practice_Phone>>"));
            category.List.Add(new PatientField("Phone Ext", "<<Practice_PhoneExt>>"));
            // After this Add, AllLists holds ten categories, and every later call returns at the
            // Count check.
            AllLists.Add(category);
        }
    }
}
