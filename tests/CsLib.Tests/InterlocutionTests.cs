/*
 * Checks that an Interlocution's expressions of dismay come round again on the sixth call and not
 * before. Also checks that Log writes its text as one console line.
 */
using System;
using System.IO;
using CsLib;
using Xunit;

namespace CsLib.Tests
{
    public class InterlocutionTests
    {
        [Fact]
        public void PhrasesOfDismayGoRoundAndLinesAreLogged()
        {
            var interlocution = new Interlocution("Test");
            string first = interlocution.GetAnExpressionOfDismay();
            for (int i = 0; i < 4; i++)
            {
                Assert.NotEqual(first, interlocution.GetAnExpressionOfDismay());
            }
            Assert.Equal(first, interlocution.GetAnExpressionOfDismay());

            TextWriter console = Console.Out;
            var log = new StringWriter();
            // Console.Out is swapped for a StringWriter and restored in finally, so a failing Log
            // cannot leave the console redirected for later tests.
            Console.SetOut(log);
            try
            {
                interlocution.Log("a line");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("a line" + Environment.NewLine, log.ToString());
        }
    }
}
