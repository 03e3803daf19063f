using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    public partial class removeAccountFromDivision : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "AccountId", table: "Division");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down re-adds the column as nullable and empty. Values dropped by Up are not
            // restored.
            migrationBuilder.AddColumn<int>(name: "AccountId", table: "Division", nullable: true);
        }
    }
}
