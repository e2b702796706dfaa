/*
 * Names one JSON file by its Guid code.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ClsJsonFileList
    {
        public Guid JsonFileCode { get; set; }
        public string JsonFileName { get; set; }
    }
}
