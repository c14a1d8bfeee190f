/*
 * Defines the status, paging and message fields that every reply model here inherits; deriving
 * from EventArgs lets an instance also travel as event data.
 */
using System;

namespace CalriNor.Model
{
    public class APIStatus : EventArgs
    {
        public string status { get; set; }
        public string type { get; set; }
        public int totalRecords { get; set; }
        public int totalPages { get; set; }

        public string msg { get; set; }
        public string errors { get; set; }
        public string level { get; set; }
        public string cid { get; set; }
    }
}
