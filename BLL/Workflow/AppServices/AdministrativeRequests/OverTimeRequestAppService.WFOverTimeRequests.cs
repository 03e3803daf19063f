/*
 * Serves overtime requests for the workflow screens. One method projects a filtered request query
 * into grid rows, lets the search object apply its criteria, pages the result and can swap in
 * looked-up employee names. The other loads a single request by id and wraps its mapped details
 * for the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using DAL.Workflow;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using SST.ExtensionMethods;
using SST.ExtensionMethods.Paging;
using Models.Workflow.AdministrativeRequests.Dto;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public partial class OverTimeRequestAppService : WFCommonRequestFunctions, IOverTimeRequestAppService, ILogData, ISendMailData
    {
        public async Task<PagingResult<OverTimeRequestGridDto>> GetWFOverTimeRequestsAsync(RequestSearchDto search)
        {
            // Projecting before paging keeps the query an IQueryable, so the later filtering and
            // paging run against only the grid fields.
            var result = this.FindManyOverTimeRequestsIQueryable(search).Select(p =>
                new OverTimeRequestGridDto()
                {
                    Id = p.Id,
                    DateFrom = p.DateFrom,
                    EmployeeCode = p.EmployeeCode,
                    EmployeeId = p.EmployeeId,
                    EmployeeName = p.EmployeeName,
                    EmployeeNo = p.EmployeeNo,
                    Notes = p.Notes,
                    OverTimeHours = p.OverTimeHours,
                    RequestNo = p.RequestNo,
                    RequestStatusId = p.RequestStatusId,
                    RequestStatusName = p.RequestStatusName,
                    RejectReason = p.RejectReason,
                    RequestDate = p.RequestDate,
                    RequestType = p.RequestType,
                    RequestTypeId = p.RequestTypeId,
                    RequestSource = p.RequestSource
                });

            // The search object applies its own criteria to the projected rows, and that filtered
            // query is what gets paged.
            var query = search.GetSearchResult(result);

            PagingResult<OverTimeRequestGridDto> paging = await query.GetPagingAsync();
            // Names are replaced only on the current page, one lookup per item. Items without an
            // EmployeeId keep their stored EmployeeName.
            if (search.DisplayUserName)
            {
                foreach (OverTimeRequestGridDto item in paging.Items)
                {
                    if (item.EmployeeId.HasValue)
                    {
                        item.EmployeeName = this.FindEmployeeName(item.EmployeeId.Value);
                    }
                }
            }
            return paging;
        }

        public async Task<CommonRequestStatusDetails<OverTimeRequestDetailsDto>> GetWFOverTimeRequestAsync(RequestSearchDto search)
        {
            // Only search.Id is used here. The other search fields play no part in loading a
            // single request.
            OverTimeRequestMaster request = this.GetRequestDto<OverTimeRequestMaster>(search.Id);
            return new CommonRequestStatusDetails<OverTimeRequestDetailsDto>
            {
                Request = request.MapTo<OverTimeRequestDetailsDto>()
            };
        }
    }
}
