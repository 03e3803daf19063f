/*
 * Runs the overtime application service against an in-memory SQLite database, built by the real
 * migrations and seeded with three overtime requests: R-1 and R-2 open, R-3 done, and R-2 with no
 * employee. Each test checks one service query or the migration history, and xUnit builds a new
 * instance, and so a new database, for every test.
 */
using System.Linq;
using System.Threading.Tasks;
using BLL.Workflow.AppServices.AdministrativeRequests;
using DAL.Workflow.ApplicationContext;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Models.BasicData;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.ArchitectureBase.Uow;
using Xunit;

namespace Workflow.Tests
{
    public class OverTimeRequestAppServiceTests
    {
        private readonly WorkflowContext context;
        private readonly OverTimeRequestAppService service;
        /// <summary>
        /// Kept as a field so the tests can read the Id that SQLite gives it on save.
        /// </summary>
        private readonly Lookup done = new Lookup { Name = "Done" };

        public OverTimeRequestAppServiceTests()
        {
            // An in-memory SQLite database lasts only while its connection is open, so the
            // connection is opened here and the test never closes it.
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            context = new WorkflowContext(new DbContextOptionsBuilder<WorkflowContext>().UseSqlite(connection).Options);
            context.Database.Migrate();
            var open = new Lookup { Name = "Open" };
            // Id 7 is set by hand so that the seeded requests can point at this employee.
            context.Add(new Employee { Id = 7, Name = "Real" });
            // Both open requests share one Lookup, so only two status rows are created; R-2 has no
            // employee.
            context.AddRange(Overtime("R-1", open, 7), Overtime("R-2", open, null), Overtime("R-3", done, 7));
            context.SaveChanges();
            service = new OverTimeRequestAppService { WorkingUnit = new UnitOfWork(context) };
        }

        private static OverTimeRequest Overtime(string requestNo, Lookup status, int? employeeId)
        {
            var request = new Request { RequestNo = requestNo, RequestStatusLookup = status };
            // Every request stores the name "Stored", which differs from the employee's "Real", so
            // the tests can tell which name was used.
            return new OverTimeRequest { EmployeeId = employeeId, EmployeeName = "Stored", Request = request };
        }

        [Fact]
        public async Task GetPageReturnsOnlyTheFilteredStatus()
        {
            var page = await service.GetPage(new OverTimeRequestFilterDto { RequestStatusLookupId = done.Id });

            Assert.Equal(new[] { "R-3" }, page.Items.Select(i => i.RequestNo));
        }

        [Fact]
        public async Task GetCardInfoGivesEachStatusItsShare()
        {
            var cards = await service.GetCardInfo(new OverTimeRequestFilterDto());

            // Two of the three requests are open and one is done: 2/3 gives 66.67% and 1/3 gives
            // 33.33%.
            Assert.Equal(new[] { "Open/66.67%", "Done/33.33%" },
                cards.Select(c => c.RequestStatus.PrimaryVal + c.RequestStatus.SecoundryVal));
        }

        [Fact]
        public async Task GetWFOverTimeRequestsShowsEmployeeNamesWhereSet()
        {
            var page = await service.GetWFOverTimeRequestsAsync(new RequestSearchDto { DisplayUserName = true });

            // Rows linked to employee 7 show the Employee table's name, and R-2, which has no
            // employee, keeps its stored name.
            Assert.Equal(new[] { "Real", "Stored", "Real" }, page.Items.Select(i => i.EmployeeName));
        }

        [Fact]
        public async Task GetWFOverTimeRequestMapsTheStatusName()
        {
            // Relies on R-3 being inserted third and so getting Id 3.
            var details = await service.GetWFOverTimeRequestAsync(new RequestSearchDto { Id = 3 });

            Assert.Equal("Done", details.Request.RequestStatusName);
        }

        [Fact]
        public void MigrationsDropAndRestoreDivisionAccount()
        {
            // After all migrations Division has no AccountId column; migrating back to
            // InitialCreate, which creates the column, brings it back.
            Assert.False(DivisionHasAccount());
            context.Database.Migrate("20230101000000_InitialCreate");
            Assert.True(DivisionHasAccount());
        }

        private bool DivisionHasAccount()
        {
            return context.Database
                .SqlQuery<int>($"SELECT COUNT(*) AS Value FROM pragma_table_info({"Division"}) WHERE name = {"AccountId"}")
                .Single() > 0;
        }
    }
}
