/*
 * Carries the same assistant configuration members as ChatAssistatntKeyConfigRequest plus
 * UserCode, but its attachment list is typed as adminclsAssistantKeyConfigAttachement. The two
 * classes share no base type, so converting one to the other means copying members across, and a
 * member added to one does not appear on the other. Any member left unset keeps its default:
 * strings and the list are null, ids are 0, flags are false, and dates are DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminChatAssistatntKeyConfigRequest
    {
        public long Ref_Assistant_Key_Config_Id { get; set; }
        public string Ref_AssistantID { get; set; }
        public string BotImageUrl { get; set; }
        public string BotName { get; set; }
        public string BotFearures { get; set; }
        public string BotProfilePhoto { get; set; }
        public string BotLogo { get; set; }
        public string BotAnimation { get; set; }
        public string Suggestion { get; set; }
        public string Menu { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string DomainIDs { get; set; }
        /// <summary>
        /// UserCode is the one member that the non-admin request lacks.
        /// </summary>
        public string UserCode { get; set; }
        /// <summary>
        /// These ids share their names with the key members of adminChatBotProvider and
        /// adminChatBotTheme.
        /// </summary>
        public long Ref_ChatBotProvider_Id { get; set; }
        public long Ref_ChatBotTheme_Id { get; set; }
        public string SystemInstruction { get; set; }
        public string MediaAccess { get; set; }
        public bool IsAssignmentBased { get; set; }
        public string Version { get; set; }
        public bool Is_AI_Fallback_Data { get; set; }
        public string PromptStrategy { get; set; }
        public string accessTypes { get; set; }
        public string reportNames { get; set; }
        public string enableFor { get; set; }
        public string filterReportBy { get; set; }
        public string daemonFeatures { get; set; }
        public string elevenLabsVoiceAgents { get; set; }
        public bool is_deleted { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public bool IsActive { get; set; }
        public string ProviderName { get; set; }
        public string ThemeClassName { get; set; }
        /// <summary>
        /// These totals are decimal, matching the totals on adminChatBotProvider.
        /// </summary>
        public decimal TotalToken { get; set; }
        public decimal TotalCreditBalance { get; set; }
        /// <summary>
        /// This list is null until assigned.
        /// </summary>
        public List<adminclsAssistantKeyConfigAttachement> AssistantKeyConfigAttachement { get; set; }
    }
}
