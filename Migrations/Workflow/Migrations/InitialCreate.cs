/*
 * Creates the initial workflow schema with raw SQL: lookup, employee, division, request and
 * overtime tables, plus the view that the overtime queries read.
 */
using DAL.Workflow.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations.Workflow.Migrations
{
    /// <summary>
    /// Ties the migration to WorkflowContext; EF orders migrations by this id, and the tests
    /// migrate back to it by this name.
    /// </summary>
    [DbContext(typeof(WorkflowContext))]
    [Migration("20230101000000_InitialCreate")]
    public class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column types are SQLite ones, so dates and overtime hours are stored as TEXT. The
            // view joins each overtime row to its request and left joins Lookup twice, for the
            // status name and the type name, so a missing lookup gives null names instead of
            // dropping the row. Aliases such as RequestStatusId and RequestType must match the
            // OverTimeRequestMaster properties.
            migrationBuilder.Sql(@"
CREATE TABLE Lookup (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE Employee (Id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE Division (Id INTEGER PRIMARY KEY, Name TEXT, AccountId INTEGER);
CREATE TABLE Request (Id INTEGER PRIMARY KEY, RequestNo TEXT, RequestDate TEXT NOT NULL, RequestTypeId INTEGER, RequestSource TEXT, RequestStatusLookupId INTEGER, RejectReason TEXT);
CREATE TABLE OverTimeRequest (Id INTEGER PRIMARY KEY, RequestId INTEGER NOT NULL, EmployeeId INTEGER, EmployeeCode TEXT, EmployeeName TEXT, EmployeeNo TEXT, DateFrom TEXT NOT NULL, OverTimeHours TEXT NOT NULL, Notes TEXT);
CREATE VIEW OverTimeRequestMaster AS
SELECT o.Id, o.DateFrom, o.EmployeeCode, o.EmployeeId, o.EmployeeName, o.EmployeeNo, o.Notes, o.OverTimeHours,
    r.RequestNo, r.RequestStatusLookupId AS RequestStatusId, s.Name AS RequestStatusName, r.RejectReason,
    r.RequestDate, t.Name AS RequestType, r.RequestTypeId, r.RequestSource
FROM OverTimeRequest o
JOIN Request r ON r.Id = o.RequestId
LEFT JOIN Lookup s ON s.Id = r.RequestStatusLookupId
LEFT JOIN Lookup t ON t.Id = r.RequestTypeId;");
        }
    }
}
