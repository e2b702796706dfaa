/*
 * Holds one training's name, category, level, image and description together with its batches.
 * batchCatalogue is null until assigned, so check it before iterating.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Catalogue
{
    public class ClsTrainingNameWithBatchList
    {
        public long trainingID { get; set; }
        public string name { get; set; }
        public string categoryName { get; set; }
        public string level { get; set; }
        public string image { get; set; }
        public string description { get; set; }
        public List<ClsTrainingBatchCatalogue> batchCatalogue { get; set; }
    }
}
