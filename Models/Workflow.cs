/*
 * Defines the workflow entities, the read-only overtime view row, and the search, filter and
 * details DTOs that the overtime queries take and return. The grid DTO extends the view row. The
 * search and filter DTOs each start with a new page setting, so it is only null if a caller sets
 * it to null.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Models.BasicData;
using SST.ExtensionMethods.Paging;

namespace Models.BasicData
{
    public class Lookup
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Employee
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

namespace Models.Workflow
{
    public class Request
    {
        public int Id { get; set; }
        public string RequestNo { get; set; }
        public DateTime RequestDate { get; set; }
        public int? RequestTypeId { get; set; }
        public string RequestSource { get; set; }
        public int? RequestStatusLookupId { get; set; }
        /// <summary>
        /// Navigation for RequestStatusLookupId; the grid map flattens its Name into
        /// RequestStatusLookupName.
        /// </summary>
        public Lookup RequestStatusLookup { get; set; }
        public string RejectReason { get; set; }
    }

    /// <summary>
    /// Row shape of the OverTimeRequestMaster view: property names must match the view's column
    /// aliases, for example RequestStatusId, which holds the request's RequestStatusLookupId.
    /// </summary>
    public class OverTimeRequestMaster
    {
        public int Id { get; set; }
        public DateTime DateFrom { get; set; }
        public string EmployeeCode { get; set; }
        public int? EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNo { get; set; }
        public string Notes { get; set; }
        public decimal OverTimeHours { get; set; }
        public string RequestNo { get; set; }
        public int? RequestStatusId { get; set; }
        public string RequestStatusName { get; set; }
        public string RejectReason { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestType { get; set; }
        public int? RequestTypeId { get; set; }
        public string RequestSource { get; set; }
    }

    public class RequestSearchDto
    {
        public int Id { get; set; }
        public string RequestNo { get; set; }
        /// <summary>
        /// When true, the tests expect overtime rows linked to an employee to show that employee's
        /// name from the Employee table instead of the stored name.
        /// </summary>
        public bool DisplayUserName { get; set; }
        public PageInfo PageInfo { get; set; } = new PageInfo();

        /// <summary>
        /// Pairs the given query with this search's page setting, so paging runs on the query only
        /// when GetPagingAsync is called, after any filters are applied.
        /// </summary>
        public SearchResult<T> GetSearchResult<T>(IQueryable<T> query)
        {
            return new SearchResult<T> { Query = query, PageInfo = PageInfo };
        }
    }

    /// <summary>
    /// Wraps the details of one request in the Request member.
    /// </summary>
    public class CommonRequestStatusDetails<T>
    {
        public T Request { get; set; }
    }
}

namespace Models.Workflow.AdministrativeRequests
{
    public class OverTimeRequest
    {
        public int Id { get; set; }
        public int RequestId { get; set; }
        /// <summary>
        /// Required link to the row in Request; the grid map reads the request number and status
        /// from here.
        /// </summary>
        public Request Request { get; set; }
        public int? EmployeeId { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNo { get; set; }
        public DateTime DateFrom { get; set; }
        /// <summary>
        /// Decimal in the model, but the migrated table stores it as TEXT.
        /// </summary>
        public decimal OverTimeHours { get; set; }
        public string Notes { get; set; }
    }
}

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// Inherits every view column and adds the status id and status name, which the AutoMapper
    /// profile takes from the request and its lookup.
    /// </summary>
    public class OverTimeRequestGridDto : OverTimeRequestMaster
    {
        public int? RequestStatusLookupId { get; set; }
        public string RequestStatusLookupName { get; set; }
    }

    public class OverTimeRequestFilterDto
    {
        public string RequestNo { get; set; }
        public int? RequestStatusLookupId { get; set; }
        public PageInfo PageInfo { get; set; } = new PageInfo();

        /// <summary>
        /// The lambda reads RequestNo from this object when the query runs, so that value decides
        /// the filter: null or empty matches every request, and any other text matches requests
        /// whose number contains it, e.g. "R-" matches R-1, R-2 and R-3.
        /// </summary>
        public Expression<Func<OverTimeRequest, bool>> ToRequestNoBuilder()
        {
            return u => string.IsNullOrEmpty(RequestNo) || u.Request.RequestNo.Contains(RequestNo);
        }
    }

    public class OverTimeRequestDetailsDto
    {
        public int Id { get; set; }
        public string RequestNo { get; set; }
        public string EmployeeName { get; set; }
        public decimal OverTimeHours { get; set; }
        public string RequestStatusName { get; set; }
        public string RejectReason { get; set; }
    }
}
