/*
 * A 26-character field is written into the second record of ChSetForm.FileAllCotent and read back
 * at the same offset.
 */
using EvneRia;
using Xunit;

namespace TALLERIO.Tests
{
    public class SubFuncTests
    {
        [Fact]
        public void AFieldWrittenAndReadBackLeavesTheRestOfTheRecord()
        {
            const string record = "HEADER-abcdefghijklmnopqrstuvwxyzTAIL12";
            string field = new string('*', 26);
            ChSetForm.FileAllCotent = new[] { "first record", record };

            SubFunc.WriteStringData13ToRam(field, 13);

            // Only the 26 letters between "HEADER-" and "TAIL12" are replaced, and both ends of
            // the record stay intact.
            Assert.Equal("HEADER-" + field + "TAIL12", ChSetForm.FileAllCotent[1]);
            Assert.Equal(field, SubFunc.ReadStringData13FromRam(13));
        }
    }
}
