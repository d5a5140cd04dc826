/*
 * Carries the outcome of an upload: a success flag, a file name, stream content and an error code.
 */
using System.Net.Http;
using ChemSelectLib.DbModel;

namespace ChemSelectLib.Interchange
{
    public class UploadResult
    {
        public bool Uploaded { get; set; }

        public string FileName { get; set; }

        public StreamContent Content { get; set; }

        public int ErrorCode { get; set; }
    }

}
