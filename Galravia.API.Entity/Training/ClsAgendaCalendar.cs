/*
 * Wraps a list of ClsTrainingCalendar entries, null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Training
{
    public class ClsAgendaCalendar
    {
        public List<ClsTrainingCalendar> Training { get; set; }
    }
}
