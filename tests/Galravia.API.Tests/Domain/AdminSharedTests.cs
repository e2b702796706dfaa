/*
 * Checks the two shared admin saves, an object's image and an object's translation. Each is sent
 * to its own procedure and answered with the scalar string the method hands back.
 */
using Galravia.API.DataAccessLayer.Admin.Shared;
using Galravia.API.Entity.Admin.Shared;
using static Galravia.API.Tests.Domains.DomainSettingTests;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Domains
{
    /// <summary>
    /// The admin-side object mappings the authoring classes share, against the SQL Server stand-in.
    /// </summary>
    public class AdminSharedTests
    {
        private readonly SharedDataAccessLayer dal = Create<SharedDataAccessLayer>();

        [Fact]
        public void AnObjectImageIsSaved()
        {
            Answer("API.AddModifyLearningObjectImages", Scalar("IMAGESAVED"));
            // The save is synchronous. The user code passed first goes out as @UserCode, and the
            // domain goes out as the long @DomainID.
            Assert.Equal("IMAGESAVED", dal.AddModifyLearningObjectImages("u1", new ClsLearningObjectImages { DomainID = 2, ObjectType = "ASSESSMENT", ObjectID = "21", ImageUrl = "/q.png", ImagePixel = "200x100" }));
            var sent = Sent("API.AddModifyLearningObjectImages");
            Assert.Equal((2L, "ASSESSMENT", "21", "/q.png", "200x100", "u1"), ((long)sent["@DomainID"], (string)sent["@ObjectType"], (string)sent["@ObjectID"], (string)sent["@ImageUrl"], (string)sent["@ImagePixel"], (string)sent["@UserCode"]));
        }

        [Fact]
        public void AnObjectTranslationIsSaved()
        {
            Answer("API.AddModifyObjectLanguageMapping", Scalar("MAPPED"));
            // DomainID and LanguageID go out as the longs @Ref_Domain_ID and @Ref_Language_ID, so
            // the entity's names differ from the procedure's.
            Assert.Equal("MAPPED", dal.AddModifyObjectLanguageMapping("u1", new ClsObjectLanguageMapping { DomainID = 2, LanguageID = 3, ObjectType = "LP", ObjectCodeOrID = "42", ObjectName = "Brandpad", Description = "Hindi name", ImageUrl = "/hi.png" }));
            var sent = Sent("API.AddModifyObjectLanguageMapping");
            Assert.Equal((2L, 3L, "42", "Brandpad", "/hi.png"), ((long)sent["@Ref_Domain_ID"], (long)sent["@Ref_Language_ID"], (string)sent["@ObjectCodeOrID"], (string)sent["@ObjectName"], (string)sent["@ImageUrl"]));
        }
    }
}
