/*
 * Runs the program's non-public static Main through reflection with console input and output
 * redirected, then checks that three non-empty timing lines appear in order.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace OrderedPartioner.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainPrintsTheThreeTimingsInOrderAndExitsOnEnter()
        {
            var main = Assembly.Load("OrderedPartioner").GetType("OrderedPartioner.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var output = new StringWriter();
            // Input holds a single newline, the Enter press the test name expects Main to read.
            Console.SetIn(new StringReader(Environment.NewLine));
            Console.SetOut(output);

            main.Invoke(null, new object[] { new string[0] });

            // RemoveEmptyEntries drops the empty piece after the final newline, so only printed
            // lines are counted.
            var lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length);
            Assert.Matches(@"^time ellapsed for non Partioner version \d+ms$", lines[0]);
            Assert.Matches(@"^time ellapsed for Partioner version \d+ms$", lines[1]);
            Assert.Matches(@"^time ellapsed for chunking Partitioner version \d+ms$", lines[2]);
        }
    }
}
