/*
 * A player's game state for a domain and game: score, status, quiz data, access time and date, all
 * as strings, plus user master pairs.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class ClsPlayerGameStatus
    {
        public string GameScore { get; set; }
        public string GameStatus { get; set; }
        public string QuizData { get; set; }
        public string TotalAccessTime { get; set; }
        public string LastAccessedDate { get; set; }
        public long DomainID { get; set; }
        public long GameID { get; set; }
        public List<ClsPlayerUserMaster> PlayerUserMaster { get; set; }
    }
}
