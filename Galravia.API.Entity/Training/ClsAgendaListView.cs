/*
 * Groups three agenda lists, one each for user, manager and trainer rows; each is null until set.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Training
{
    public class ClsAgendaListView
    {
        public List<ClsUserAgendaList> UserTraining { get; set; }
        public List<ClsManagerAgendaList> ManagerTraining { get; set; }
        public List<ClsTrainerAgendaList> TrainerTraining { get; set; }
    }
}
