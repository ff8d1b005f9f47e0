using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Issue 15: a record of doctor's Exams tab (term-01's records in start-data.json) finished and withdrawn from its
    /// row's menu.
    /// </summary>
    [Collection("Forms")]
    public class ExamRecordTests
    {
        [Fact]
        public Task RecordMarkedAsFinishedLeavesToDoAndWithdrawBringsItBack() => ExamsTests.AsDoctor(async app =>
        {
            var record = app.Data.Records.Single(r => r.Id == "rec-002");
            var todo = ExamsTests.Rows(ExamsTests.Filter(app, "Todo.png"));
            Assert.Contains("Dumi", app.Settle());

            app.Do("tap", "Images/Menu.png"); // Dumitru's row, the newest
            var screen = app.Do("tap", "button: Mark as finished");
            Assert.True(record.Finished);
            Assert.Equal(todo - 1, ExamsTests.Rows(screen));
            Assert.DoesNotContain("Dumi", screen);

            screen = ExamsTests.Filter(app, "Finish.png");
            Assert.Contains("Dumi", screen);
            app.Do("tap", "Images/Menu.png");
            screen = app.Do("tap", "button: Withdraw");
            Assert.False(record.Finished);
            Assert.DoesNotContain("Dumi", screen);
            Assert.Contains("Dumi", ExamsTests.Filter(app, "Todo.png"));
            await Task.CompletedTask;
        });
    }
}
