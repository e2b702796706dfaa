/*
 * Full definition of one attribute: identity, input validation settings, display and layout
 * settings, parent and compulsory flags, audit and count fields.
 */
using System;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeMaster
    {
        public Guid attribute_Code { get; set; }
        public string identifier { get; set; }
        public string attributeName { get; set; }
        public string description { get; set; }
        public bool isField { get; set; }
        /// <summary>
        /// These allow flags, together with specialCharacters and the length limits, describe which
        /// input is accepted; this type only carries them and enforces nothing.
        /// </summary>
        public bool allow_Numeric { get; set; }
        public bool allow_Characters { get; set; }
        public bool allow_Negative_Numbers { get; set; }
        public bool allow_Special_Characters { get; set; }
        public string specialCharacters { get; set; }
        /// <summary>
        /// Both lengths are ints defaulting to 0, so an unset limit and a limit of 0 look the same
        /// here.
        /// </summary>
        public int minLength { get; set; }
        public int maxLength { get; set; }
        public bool isRange { get; set; }
        public bool isEncrypted { get; set; }
        public bool isMultiSelectionAllowed { get; set; }
        public string validationMessage { get; set; }
        public string iconClassName { get; set; }
        public int sequence { get; set; }
        public string placeholder { get; set; }
        public Guid controlType_Code { get; set; }
        /// <summary>
        /// hasParent is only a flag; the actual parent links travel separately as
        /// AttributeMasterParent entries in AttributeMasterResponse.
        /// </summary>
        public bool hasParent { get; set; }
        public bool isCompulsory { get; set; }
        public bool is_Active { get; set; }
        public string extras { get; set; }
        public string displayType { get; set; }
        public string controlType { get; set; }
        public string containerWidth { get; set; }
        public string attributeWidth { get; set; }
        public string addedBy { get; set; }
        public int DataCount { get; set; }
        public string typeOfView { get; set; }
        public string mandatoryMaster { get; set; }
        public string nonMandatoryMaster { get; set; }
        /// <summary>
        /// sequenceType is a long while sequence is an int, so copying between them needs an
        /// explicit narrowing in one direction.
        /// </summary>
        public long sequenceType { get; set; }
    }
}
