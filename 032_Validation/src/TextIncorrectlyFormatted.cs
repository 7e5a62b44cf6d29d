/*
 * Holds a word, its corrected form and its language.
 */
using LoggerLibrary;
namespace Validation
{
    public class TextIncorrectlyFormatted
    {
        public string Word { get; set; }
        public string CorrectWord { get; set; }
        public string Language { get; set; }
    }
}
