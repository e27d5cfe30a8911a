/*
 * Sixteen groups of forty frequency strings go into a DataManager through its update methods, in
 * the order of the array, and then the flat channel list is checked. The list must hold 960
 * channels with Ids "1" to "960". The first 640 channels carry the strings in group order, and the
 * other 320 stay empty.
 */
using System;
using System.Linq;
using Xunit;

namespace TALLERIO.Tests
{
    public class DataManagerTests
    {
        [Fact]
        public void EachGroupOfFrequenciesGoesToItsFortyChannels()
        {
            var store = new DataManager();
            Action<string[]>[] groups = { store.Update10MAFrequencies, store.Update10MBFrequencies, store.Update10MCFrequencies,
                store.Update10MDFrequencies, store.Update10MEFrequencies, store.Update10MFFrequencies, store.Update10MGFrequencies,
                store.Update10MHFrequencies, store.UpdateHFAFrequencies, store.UpdateHFBFrequencies, store.UpdateHFCFrequencies,
                store.UpdateHFDFrequencies, store.UpdateHFEFrequencies, store.UpdateHFFFrequencies, store.UpdateHFGFrequencies,
                store.UpdateHFHFrequencies };
            for (int g = 0; g < groups.Length; g++)
            {
                // ToArray runs the query at once, so each group carries its own index g. Channel n
                // then holds "n/40/n%40": for example, channel 85 holds "2/5".
                groups[g](Enumerable.Range(0, 40).Select(i => $"{g}/{i}").ToArray());
            }

            var channels = store.GetAllChannelInfos();
            Assert.Equal(Enumerable.Range(1, 960).Select(i => i.ToString()), channels.Select(c => c.Id));
            // Sixteen groups of 40 fill 640 channels, and no group writes the remaining 320.
            Assert.Equal(Enumerable.Range(0, 640).Select(n => $"{n / 40}/{n % 40}").Concat(Enumerable.Repeat("", 320)),
                channels.Select(c => c.Frequency));
        }
    }
}
