/*
 * Declares the contract of the overtime request application service, two empty marker interfaces,
 * the card type that pairs a count with a status header, and the AutoMapper profile that turns
 * overtime entities and view rows into grid and details DTOs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow.Common;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests;
using Models.Workflow.AdministrativeRequests.Dto;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices
{
    public interface ILogData
    {
    }

    public interface ISendMailData
    {
    }
}

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    public interface IOverTimeRequestAppService
    {
        /// <summary>
        /// The tests expect that filtering by a status id leaves only the requests with that
        /// status.
        /// </summary>
        Task<PagingResult<OverTimeRequestGridDto>> GetPage(OverTimeRequestFilterDto filterDto);
        /// <summary>
        /// The tests expect one card per status, carrying the status name and that status's share
        /// of all requests.
        /// </summary>
        Task<List<CardInfo>> GetCardInfo(OverTimeRequestFilterDto filterDto);
        Task<PagingResult<OverTimeRequestGridDto>> GetWFOverTimeRequestsAsync(RequestSearchDto search);
        Task<CommonRequestStatusDetails<OverTimeRequestDetailsDto>> GetWFOverTimeRequestAsync(RequestSearchDto search);
    }
}

namespace BLL.Workflow.Common
{
    public class CardInfo
    {
        public int Count { get; set; }
        public ConfigCardInfoHeader RequestStatus { get; set; }
    }

    public class ConfigCardInfoHeader
    {
        public int? Id { get; set; }
        public string PrimaryVal { get; set; }
        public string SecoundryVal { get; set; }
        public int Val { get; set; }
        public object ExtraData { get; set; }
    }

    public class OverTimeRequestProfile : Profile
    {
        public OverTimeRequestProfile()
        {
            // IncludeMembers lets the linked Request fill grid members that OverTimeRequest lacks,
            // such as RequestNo and RequestStatusLookupName, which is flattened from
            // RequestStatusLookup.Name; this needs the Request map below.
            CreateMap<OverTimeRequest, OverTimeRequestGridDto>().IncludeMembers(s => s.Request);
            // MemberList.None turns off the unmapped-member check for this map, since Request
            // cannot supply most of the grid DTO's members.
            CreateMap<Request, OverTimeRequestGridDto>(MemberList.None);
            // Maps by matching names: every details member has a property of the same name on the
            // view row.
            CreateMap<OverTimeRequestMaster, OverTimeRequestDetailsDto>();
        }
    }
}
