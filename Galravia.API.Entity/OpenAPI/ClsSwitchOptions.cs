/*
 * Holds a domain's option settings, each as a string, for every form control kind (text box, text
 * field, drop-down, check box, browse, radio button and list box) and for languages.
 */
using System;

namespace Galravia.API.Entity.OpenAPI
{
    public class ClsSwitchOptions
    {
        public string TextBoxOptions { get; set; }
        public string TextFieldOptions { get; set; }
        public string DropDownOptions { get; set; }
        public string CheckBoxOptions { get; set; }
        public string BrowseOptions { get; set; }
        public string RadioButtonOptions { get; set; }
        public string ListBoxOptions { get; set; }
        public string LanguageOptions { get; set; }
        /// <summary>
        /// This is nullable, so a record can show that it was never updated.
        /// </summary>
        public DateTime? LastUpdatedDateTime { get; set; }
        public long DomainID { get; set; }
    }
}
