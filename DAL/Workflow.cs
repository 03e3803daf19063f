/*
 * Configures the EF Core model over the overtime tables and view, and looks up overtime view rows
 * by request number, employees by id and any entity by key through a unit of work. WorkingUnit has
 * to be set before any lookup is called.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Models.BasicData;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests;
using SST.ArchitectureBase.Uow;
using SST.ExtensionMethods.Collections;

namespace DAL.Workflow.ApplicationContext
{
    public class WorkflowContext : DbContext
    {
        public WorkflowContext(DbContextOptions<WorkflowContext> options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // With no DbSet properties, each entity's table name comes from its class name, so the
            // names must match the tables the migration creates; Request and Lookup join the model
            // through navigations.
            modelBuilder.Entity<Employee>();
            modelBuilder.Entity<OverTimeRequest>();
            // Migrations do not create an entity mapped to a view; the SQL migration defines this
            // view itself.
            modelBuilder.Entity<OverTimeRequestMaster>().ToView("OverTimeRequestMaster");
        }
    }
}

namespace DAL.Workflow
{
    public class WFCommonRequestFunctions
    {
        public UnitOfWork WorkingUnit { get; set; }

        public IQueryable<OverTimeRequestMaster> FindManyOverTimeRequestsIQueryable(RequestSearchDto search)
        {
            // With an empty or null RequestNo the filter is skipped and every row is returned;
            // otherwise only rows whose number contains the text match.
            return WorkingUnit.For<OverTimeRequestMaster>()
                .Where(!string.IsNullOrEmpty(search.RequestNo), m => m.RequestNo.Contains(search.RequestNo));
        }

        public string FindEmployeeName(int id)
        {
            // Find checks tracked entities before querying; an unknown id gives null, so the name
            // is null rather than an exception.
            return WorkingUnit.For<Employee>().Find(id)?.Name;
        }

        public T GetRequestDto<T>(int id) where T : class
        {
            return WorkingUnit.For<T>().Find(id);
        }
    }
}
