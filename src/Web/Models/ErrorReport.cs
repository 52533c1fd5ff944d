/*
 * Data contracts for sending an error report to a web service and reading its reply. ErrorReport
 * carries the application, user comment, contact details, message, version, channel, report
 * content and attached files, and turns itself into JSON with JavaScriptSerializer.
 * ErrorReportResponse parses the reply and exposes the link it returns.
 */
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace ErrorReporter.Web.Models
{
    [DataContract]
    public class ErrorReport
    {
        [DataMember]
        public string Application
        {
            get;
            set;
        }

        [DataMember]
        public string Comment
        {
            get;
            set;
        }

        [DataMember]
        public string ContactInfo
        {
            get;
            set;
        }

        [DataMember]
        public string Message
        {
            get;
            set;
        }

        [DataMember]
        public string VersionString
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the report channel.
        /// </summary>
        [DataMember]
        public string ChannelName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets report content.
        /// </summary>
        [DataMember]
        public string Content
        {
            get;
            set;
        }

        [DataMember]
        public ErrorReportFile[] Files
        {
            get;
            set;
        }

        public string ToJson()
        {
            var serializer = new JavaScriptSerializer();
            // The limit counts characters: 200 * 1024 * 1024 = 209,715,200, far above the default.
            // Serialize throws once the output would exceed it, so large attached file contents
            // need this raised.
            serializer.MaxJsonLength = 200 * 1024 * 1024; // 200mb

            return serializer.Serialize(this);
        }
    }

    [DataContract]
    public class ErrorReportFile
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Content
        {
            get;
            set;
        }
    }

    [DataContract]
    public class ErrorReportResponse
    {
        [DataMember]
        public string Link
        {
            get;
            set;
        }

        public static ErrorReportResponse FromJson(string json)
        {
            // Any parse failure, including malformed, null or oversized input, is swallowed here.
            // Callers therefore get null instead of an exception and must check for it.
            try
            {
                var serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = 200 * 1024 * 1024; // 200mb

                return serializer.Deserialize<ErrorReportResponse>(json);
            }
            catch
            {
            }

            return null;
        }
    }
}
