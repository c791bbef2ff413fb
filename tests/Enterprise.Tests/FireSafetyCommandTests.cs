using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LANBEREX.FireSafety.Revit.Commands;
using LANBEREX.FireSafety.Revit.Commands.ExternalApplications;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>002: the MOE commands through the host (export, checker, drawing), the task factory, the checker's arguments, model lines.</summary>
    public class FireSafetyCommandTests
    {
        /// <summary>
        /// Curves with no line style are skipped, because the null-conditional makes their name
        /// null, which never equals the style.
        /// </summary>
        private static List<ModelCurve> CurvesIn(Document doc, string style) =>
            doc.Elements.OfType<ModelCurve>().Where(c => c.LineStyle?.Name == style).ToList();

        private static void AssertGroupedAs(Document doc, List<ModelCurve> curves, string groupName)
        {
            // Exactly one group may have a type name starting with the prefix; the prefix includes
            // its trailing space, so a longer code that continues straight after it does not
            // match.
            var group = Assert.Single(doc.Elements.OfType<Group>(), g => g.GroupType.Name.StartsWith(groupName));
            // Both id lists are sorted before comparing, so drawing order does not matter but
            // every curve must be a member, with nothing extra.
            Assert.Equal(curves.Select(c => c.Id.Value).OrderBy(v => v), group.Data["members"].Values<long>().OrderBy(v => v));
        }

        [Fact]
        public void Moe1_DrawsTheCheckersTravelDistanceLinesGrouped()
        {
            var doc = TestModels.Open("examples/fire-safety.json");

            Assert.Equal(Result.Succeeded, TestModels.Run<MOE1>(doc, out _));

            // Not MOE3, so GetLineStyleSpec gives every non-TRS key the fireman's lift coverage style.
            var curves = CurvesIn(doc, "Fireman's Lift Coverage");
            Assert.NotEmpty(curves);
            AssertGroupedAs(doc, curves, "Travel_Distance MOE1_2 ");
            // MOE1 draws no outline in the TRS style.
            Assert.Empty(CurvesIn(doc, "TRS"));
        }

        [Fact]
        public void Moe5_DrawsEachRefugeSpaceOutlineInTheTrsStyle()
        {
            var doc = TestModels.Open("examples/fire-safety.json");

            Assert.Equal(Result.Succeeded, TestModels.Run<MOE5>(doc, out _));

            var curves = CurvesIn(doc, "TRS");
            Assert.NotEmpty(curves);
            Assert.Equal(0, curves.Count % 4);                                   // closed rectangles
            var style = (GraphicsStyle)curves[0].LineStyle;
            // The style must be a subcategory of the built-in Lines category with a line colour
            // whose blue component is 255.
            Assert.Equal(BuiltInCategory.OST_Lines, style.GraphicsStyleCategory.Parent.BuiltInCategory);
            Assert.Equal(255, style.GraphicsStyleCategory.LineColor.Blue);
            AssertGroupedAs(doc, curves, "TRS MOE5 ");
            // Every model curve in the document is a TRS curve, so MOE5 draws nothing in any other
            // style.
            Assert.Equal(curves.Count, doc.Elements.OfType<ModelCurve>().Count());
        }

        /// <summary>A command with a code the checker does not know: the checker fails.</summary>
        public class UncheckedCodeCommand : FireSafetyCommand
        {
            public UncheckedCodeCommand() : base("MOE3")
            {
            }
        }

        [Fact]
        public void FailedCheck_DrawsNothingAndSaysWhy()
        {
            var doc = TestModels.Open("examples/fire-safety.json");

            // The command still returns Succeeded when the check fails; the failure is reported
            // only through a dialog.
            Assert.Equal(Result.Succeeded, TestModels.Run<UncheckedCodeCommand>(doc, out _));

            Assert.Empty(doc.Elements.OfType<ModelCurve>());
            // The shared record of shown dialogs is read under a lock on the record itself.
            lock (TaskDialog.Shown)
                Assert.Contains(TaskDialog.Shown, s => s.StartsWith("MOE3: The fire-safety check failed") && s.Contains("Unknown code 'MOE3'"));
        }

        // ---- the task factory: runs the checker (MOE5) on a small export with one refuge space ----

        private static ProcessTaskFactory NewFactory(Action raised)
        {
            // A fresh folder for each factory, so outputs of separate tests never meet.
            var folder = Path.Combine(Path.GetTempPath(), "FireSafetyCommandTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var source = Path.Combine(folder, "model.json");
            File.WriteAllText(source, "{ \"TemporaryRefugeSpaces\": [ { \"7_VA==\": { \"X\": 0, \"Y\": 0, \"Z\": 0, \"Width\": 800, \"Length\": 1200 } } ] }");
            var factory = new ProcessTaskFactory(source, folder);
            // The handler ignores sender and arguments and only signals the test.
            factory.AllTasksCompleted += (sender, args) => raised();
            return factory;
        }

        /// <summary>Takes the shared pool's free slots, giving back the given number.</summary>
        private static List<IDisposable> HoldSlots(int leaveFree)
        {
            // Acquires slots until the pool refuses. For example, with 4 free and leaveFree 1, it
            // takes 4, disposes the first and returns the other 3 still held.
            var held = new List<IDisposable>();
            while (ProcessPool.Instance.TryAcquireSlot(out var releaser)) held.Add(releaser);
            foreach (var releaser in held.Take(leaveFree)) releaser.Dispose();
            return held.Skip(leaveFree).ToList();
        }

        [Fact]
        public void Factory_QueuesBeyondFreeSlotsAndRaisesOncePerDrainedBatch()
        {
            // The semaphore lets the test wait for each raise; the count uses Interlocked since
            // the event may be raised on another thread.
            var raised = new SemaphoreSlim(0);
            var count = 0;
            var factory = NewFactory(() => { Interlocked.Increment(ref count); raised.Release(); });
            var held = HoldSlots(0);
            try
            {
                var a = factory.StartNew("MOE5");
                var b = factory.StartNew("MOE5");
                Assert.Equal(ProcessTaskStatus.Pending, a.Status);               // no free slot: both wait
                // Relies on HoldSlots having taken at least one slot, so exactly one is freed
                // here.
                held[0].Dispose();
                var c = factory.StartNew("MOE5");                                // one slot: a runs, b and c wait
                Assert.Equal(ProcessTaskStatus.Running, a.Status);
                Assert.Equal(ProcessTaskStatus.Pending, b.Status);

                // A single wait covers a, b and c: the event is expected once the whole batch has
                // drained.
                Assert.True(raised.Wait(TimeSpan.FromSeconds(60)));
                Assert.All(new[] { a, b, c }, t => Assert.Equal(ProcessTaskStatus.Completed, t.Status));
                Assert.False(factory.HasIncompleteTasks());

                var d = factory.StartNew("MOE5");                                // a new batch raises again
                Assert.True(raised.Wait(TimeSpan.FromSeconds(60)));
                Assert.Equal(ProcessTaskStatus.Completed, d.Status);
                // Two raises in all, one per batch, not one per task.
                Assert.Equal(2, count);
                // The checker's output is named after the code, in the factory's target folder.
                Assert.True(File.Exists(Path.Combine(factory.TargetFolderPath, "MOE5.json")));

                var others = HoldSlots(0);                                      // the pool full of other work
                var e = factory.StartNew("MOE5");
                others.ForEach(r => r.Dispose());                                // freed with nothing of this factory running
                // No further StartNew follows, so e must be started from the queue once the pool
                // frees slots.
                Assert.True(raised.Wait(TimeSpan.FromSeconds(60)));
                Assert.Equal(ProcessTaskStatus.Completed, e.Status);
            }
            finally
            {
                // Releasing in finally returns the slots even when an assertion fails.
                held.ForEach(r => r.Dispose());
            }
        }

        [Fact]
        public void Factory_CancelsQueuedAndRunningTasksAndRaisesOnce()
        {
            var raised = new SemaphoreSlim(0);
            var count = 0;
            var factory = NewFactory(() => { Interlocked.Increment(ref count); raised.Release(); });
            // Exactly one free slot: the first task runs and the second is queued.
            var held = HoldSlots(1);
            try
            {
                var running = factory.StartNew("MOE5");
                var queued = factory.StartNew("MOE5");

                factory.CancelAllTasks();

                // The queued task is cancelled at once; the running one needs the wait below.
                Assert.Equal(ProcessTaskStatus.Cancelled, queued.Status);
                Assert.True(raised.Wait(TimeSpan.FromSeconds(60)));
                Assert.Equal(ProcessTaskStatus.Cancelled, running.Status);
                // The pause gives a late second raise time to arrive before the count is checked.
                Thread.Sleep(200);
                Assert.Equal(1, count);
                Assert.False(factory.HasIncompleteTasks());
            }
            finally
            {
                held.ForEach(r => r.Dispose());
            }
        }

        [Fact]
        public void Arguments_QuoteTargetSourceAndCodeInThatOrder()
        {
            // The target ends in a backslash and the source holds a backslash followed by a quote.
            var arguments = new ProcessParameters { TargetFolderPath = @"C:\out dir\", SourceFilePath = @"a\""b.json" };

            // Backslashes before a quote are doubled and the quote escaped, as in Windows
            // command-line quoting, so the trailing backslash of the target does not swallow its
            // closing quote.
            Assert.Equal(@"""C:\out dir\\"" ""a\\\""b.json"" ""MOE5""", arguments.GetArguments("MOE5"));
            // Unset paths come out as empty quoted arguments, keeping the code in third place.
            Assert.Equal(@""""" """" ""MOE5""", new ProcessParameters().GetArguments("MOE5"));
        }

        /// <summary>
        /// Millimetre coordinates at a height of 3048 mm, which is 10 ft.
        /// </summary>
        private static Point3D Mm(double x, double y) => new Point3D { X = x, Y = y, Z = 3048 };

        [Fact]
        public void CreateAdvanced_SkipsSegmentsAlreadyDrawnInEitherDirection()
        {
            var doc = new Document("Lines");
            using (var transaction = new Transaction(doc, "Draw"))
            {
                transaction.Start();
                var style = ModelLineStyles.GetOrCreateGraphicsStyle(doc, "TRS", ModelLineStyles.TRS, 5);
                // The key set is shared by the first two calls, so segments drawn in one call are
                // skipped in the next.
                var keys = new HashSet<string>();
                // Corners of a square 3048 mm, or 10 ft, a side.
                var a = Mm(0, 0); var b = Mm(3048, 0); var c = Mm(3048, 3048); var d = Mm(0, 3048);

                // Polyline a-b-c gives a-b and b-c; c-b matches b-c reversed, leaving 2.
                var first = ModelLine3D.CreateAdvanced(doc, new List<List<Point3D>> { new() { a, b, c }, new() { c, b } }, style, keys);
                var second = ModelLine3D.CreateAdvanced(doc, new List<List<Point3D>> { new() { b, a }, new() { c, d } }, style, keys);
                var undeduplicated = ModelLine3D.CreateAdvanced(doc, new List<List<Point3D>> { new() { a, b }, new() { b, a } }, style, null);

                Assert.Equal(2, first.Count);                                    // c-b repeats b-c within the call
                Assert.Single(second);                                           // b-a repeats a-b across calls
                Assert.Equal(2, undeduplicated.Count);                           // no key set: no de-duplication
                // The c-d line ends at d, (0, 3048, 3048) mm, which is (0, 10, 10) in feet.
                Assert.True(second[0].GeometryCurve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(0, 10, 10)));   // c-d, in feet
                // Each line's sketch plane, found through the id stored in its data, has a
                // vertical normal, so the plane is horizontal.
                Assert.All(first.Concat(second), m => Assert.True(((SketchPlane)doc.GetElement(new ElementId(m.Data.Value<long>("sketchPlane")))).GetPlane().Normal.IsAlmostEqualTo(XYZ.BasisZ)));
                transaction.Commit();
            }
        }
    }
}
