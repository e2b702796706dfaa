/*
 * Trainer profile for admin use: numeric IDs for domain, trainer, gender, user type, trainer type,
 * time zone and date format, plus name parts, contact details, company, an authority ID string, an
 * availability flag and a masters string.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class AdminClsTrainer
    {
        public long domain_ID { get; set; }
        public long trainer_ID { get; set; }
        public string userCode { get; set; }
        public long gender_ID { get; set; }
        public long userType_ID { get; set; }
        public long trainerType_ID { get; set; }
        public long timezone_ID { get; set; }
        public long dateFormate_ID { get; set; }
        public string salutation { get; set; }
        /// <summary>
        /// Held apart from firstName and lastName and not derived from them here.
        /// </summary>
        public string trainerName { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string mobileNo { get; set; }
        public string emailId { get; set; }
        public string address { get; set; }
        public string password { get; set; }
        public string encryptionKey { get; set; }
        public string company { get; set; }
        public string authority_ID { get; set; }
        public bool availableStatus { get; set; }
        public string masters { get; set; }
    }
}
