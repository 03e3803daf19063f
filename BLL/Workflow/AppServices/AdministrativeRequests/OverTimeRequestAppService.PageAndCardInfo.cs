/*
 * Reads overtime requests for a paged grid and for per-status summary cards, inside a transaction
 * on the shared WorkingUnit. Both methods apply the same filter, a request-number condition plus
 * an optional status match, and project to OverTimeRequestGridDto. GetPage pages that projection
 * with filterDto.PageInfo, while GetCardInfo loads all matching rows and builds one CardInfo per
 * status with its count and share.
 */
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Common;
using DAL.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.ArchitectureBase.Uow;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;

using Models.Workflow;
using SST.ExtensionMethods.Collections;
using SST.ArchitectureBase.Repositories;
using SST.ExtensionMethods.CommonConstants;
using SST.ExtensionMethods.Paging;
using Models.Workflow.AdministrativeRequests;
using Models.BasicData;
using System.Linq;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public partial class OverTimeRequestAppService : WFCommonRequestFunctions, IOverTimeRequestAppService, ILogData, ISendMailData
    {
        public async Task<PagingResult<OverTimeRequestGridDto>> GetPage(OverTimeRequestFilterDto filterDto)
        {
            return await WorkingUnit.ExecuteInTransactionAsync(async () =>
            {
                return await WorkingUnit.For<OverTimeRequest>()
                    .BuildQuery()
                    .ApplyFilter(filterDto, q =>
                        q.Where(filterDto.ToRequestNoBuilder())
                            .Where(!filterDto.RequestStatusLookupId.IsNull(),
                                u => u.Request.RequestStatusLookupId == filterDto.RequestStatusLookupId))
                    .SelectTo<OverTimeRequestGridDto>()
                    .ToPageAsync(filterDto.PageInfo);
            });
        }

        public async Task<List<CardInfo>> GetCardInfo(OverTimeRequestFilterDto filterDto)
        {
            return await WorkingUnit.ExecuteInTransactionAsync(async () =>
            {
                // This filter repeats the one in GetPage, so the cards summarize the same set of
                // rows the grid pages through.
                var query = WorkingUnit.For<OverTimeRequest>()
                    .BuildQuery()
                    .ApplyFilter(filterDto, q =>
                        q.Where(filterDto.ToRequestNoBuilder())
                            .Where(!filterDto.RequestStatusLookupId.IsNull(),
                                u => u.Request.RequestStatusLookupId == filterDto.RequestStatusLookupId))
                    .SelectTo<OverTimeRequestGridDto>();

                // Grouping runs in memory after every matching row is loaded, giving one group per
                // distinct RequestStatusLookupId.
                var requestStatusGroup = (await query.ToListAsync())
                    .GroupBy(u => u.RequestStatusLookupId);


                var cardsInfo = new List<CardInfo>();
                foreach (var status in requestStatusGroup)
                {
                    var cardItemsCount = status.Count();
                    var statusName = cardItemsCount > 0 ? status.First().RequestStatusLookupName : "INVALID STATUS ID";
                    cardsInfo.Add(new CardInfo
                    {
                        Count = cardItemsCount,
                        RequestStatus = new ConfigCardInfoHeader
                        {
                            Id = status.Key,
                            PrimaryVal = statusName,
                            SecoundryVal = cardItemsCount <= 0 ? "/100%" : "/" + ((status.Count() / (double)query.ToList().Count) * 100).ToString("0.##") + "%",
                            Val = cardItemsCount,
                            ExtraData = filterDto
                        }
                    });
                }
                return cardsInfo;
            });
        }

    }
}
