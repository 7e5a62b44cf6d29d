/*
 * Plain data holder for a standard's category and name, a checkpoint, a test and a description.
 */
namespace Validation
{
    public class StandardProfile
    {
        public string StandardCategory { get; set; }
        public string StandardName { get; set; }
        public string CheckpointName { get; set; }
        public string TestName { get; set; }
        public string Description { get; set; }
    }
}
