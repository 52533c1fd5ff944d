/*
 * Holds general name/value facts printed under the "General info" header.
 */
namespace ErrorReporter
{
    public class GeneralInfo
    {
        public InfoCollection Info { get; } = new InfoCollection();
    }
}
