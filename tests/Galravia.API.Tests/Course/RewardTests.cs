/*
 * Checks the reward layer's point, coin and redeem procedures. Save and manage calls return the
 * procedure's scalar answer as a string, and list calls return their rows serialized as a JSON
 * array, which the tests parse back with JArray.
 */
using Galravia.API.DataAccessLayer.Admin.Reward;
using Galravia.API.Entity.Admin.Reward;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class RewardTests
    {
        private readonly RewardDataAccessLayer dal = Create<RewardDataAccessLayer>();

        [Fact]
        public async Task PointRulesAreSavedListedAndManagedAndRewardMastersListed()
        {
            Answer("API.AddModifyPoints", Scalar("POINTADDED"));
            Assert.Equal("POINTADDED", await dal.AddModifyPoints("u1", new ClsPointDetails { DomainID = 3, PointTitle = "Login", PointNo = 10, ActiveFlag = true }));
            // ActiveFlag is sent as @IsActive, and the caller's user code as @UserCode.
            Assert.Equal((10, true, "u1"), ((int)Sent("API.AddModifyPoints")["@PointNo"], (bool)Sent("API.AddModifyPoints")["@IsActive"], (string)Sent("API.AddModifyPoints")["@UserCode"]));

            Answer("API.GetPointList", Table("PointTitle:nvarchar, PointNo:int", new object[] { "Login", 10 }));
            Assert.Equal(10, (int)JArray.Parse(await dal.GetPointList(3, "u1"))[0]["PointNo"]);
            Answer("API.GetPointList", Table("PointTitle:nvarchar"));
            // An empty result table is expected to give an empty string, not the text of an empty
            // JSON array.
            Assert.Equal("", await dal.GetPointList(3, "u1"));

            Answer("API.ManagePoints", Scalar("DELETED"));
            Assert.Equal("DELETED", await dal.ManagePoints("u1", new ClsManageReward { DomainID = 3, PointIDs = "1,2", Action = "DELETE" }));
            Assert.Equal("1,2", Sent("API.ManagePoints")["@PointIDs"]);

            Answer("API.GetRewardMasterList", Table("RewardName:nvarchar", new object[] { "Gold" }));
            Assert.Equal("Gold", (string)JArray.Parse(await dal.GetRewardMasterList(3))[0]["RewardName"]);
            // The reward master list sends exactly one parameter.
            Assert.Single(Sent("API.GetRewardMasterList"));
        }

        [Fact]
        public async Task CoinRulesAreSavedListedAndManaged()
        {
            Answer("API.AddModifyCoins", Scalar("COINADDED"));
            Assert.Equal("COINADDED", await dal.AddModifyCoins("u1", new ClsCoinDetails { DomainID = 3, CoinTitle = "Quiz", Coin = 5 }));
            Assert.Equal(("Quiz", 5), ((string)Sent("API.AddModifyCoins")["@CoinTitle"], (int)Sent("API.AddModifyCoins")["@Coin"]));

            Answer("API.GetCoinList", Table("CoinTitle:nvarchar, Coin:int", new object[] { "Quiz", 5 }));
            Assert.Equal("Quiz", (string)JArray.Parse(await dal.GetCoinList(3, "u1"))[0]["CoinTitle"]);

            Answer("API.ManageCoins", Scalar("ACTIVATED"));
            Assert.Equal("ACTIVATED", await dal.ManageCoins("u1", new ClsManageReward { DomainID = 3, CoinIDs = "7", PointIDs = "ignored", Action = "ACTIVE" }));
            // Managing coins sends only the coin ids. The PointIDs value set on the shared request
            // type must not appear among the parameters.
            Assert.Equal(("7", false), ((string)Sent("API.ManageCoins")["@CoinIDs"], Sent("API.ManageCoins").ContainsKey("@PointIDs")));
        }

        [Fact]
        public async Task AUsersCoinsAreRedeemedWithTheProceduresAnswer()
        {
            Answer("API.RedeemUserCoins", Scalar("REDEEMED"));
            Assert.Equal("REDEEMED", await dal.RedeemUserCoins("u1", new ClsCoinRedeemDetails { Ref_Domain_ID = 3, Ref_User_ID = 9, RedeemType = "VOUCHER", CoinRedeem = 50 }));
            // The user id is sent as a long and the redeemed coin count as an int.
            Assert.Equal((9L, 50, "VOUCHER"), ((long)Sent("API.RedeemUserCoins")["@Ref_User_ID"], (int)Sent("API.RedeemUserCoins")["@CoinRedeem"], (string)Sent("API.RedeemUserCoins")["@RedeemType"]));
        }
    }
}
