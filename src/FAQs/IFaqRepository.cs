using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models.FAQs;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.FAQs;

/// <summary>
/// FAQ Repository接口
/// </summary>
public interface IFaqRepository
{
    /// <summary>
    /// Message key rather than display text, so callers can localize it. Only the constant lives
    /// here; which members report it when an entry is missing is left to the implementation.
    /// Renaming the value changes the key every caller matches on, so treat it as part of the
    /// contract alongside the method signatures.
    /// </summary>
    public const string Message_QuestionAnswerNotFound = "QuestionAnswerNotFound";


    #region QuestionAnswer

    /// <summary>
    /// 获得QuestionAnswer列表
    /// </summary>
    /// <param name="applicationId">应用程序id</param>
    /// <param name="queryModel">查询实体</param>
    /// <returns>QuestionAnswer列表</returns>
    Task<Pagination<QuestionAnswer>> GetAllAsync(Guid applicationId, FaqQueryModel queryModel);


    /// <summary>
    /// 查询QuestionAnswer是否存在
    /// </summary>
    /// <param name="applicationId">应用程序id</param>
    /// <param name="id">FAQ的Id</param>
    /// <returns>QuestionAnswer实体</returns>
    Task<QuestionAnswer> FindAsync(Guid applicationId, Guid id);


    /// <summary>
    /// 查询QuestionAnswer是否存在
    /// </summary>
    /// <param name="applicationId">应用程序id</param>
    /// <param name="type">FAQ类型</param>
    /// <param name="id">FAQ的Id</param>
    /// <returns>QuestionAnswer实体</returns>
    Task<QuestionAnswer> FindAsync(Guid applicationId, string type, Guid id);


    /// <summary>
    /// 保存QuestionAnswer
    /// </summary>
    /// <param name="applicationId">应用程序id</param>
    /// <param name="type">QuestionAnswer类型</param>
    /// <param name="questionAnswer">实体</param>
    /// <param name="actorId">操作人</param>
    /// <returns>QuestionAnswer对象</returns>
    Task<QuestionAnswer> SaveAsync(Guid applicationId, string type, QuestionAnswer questionAnswer, Guid actorId);


    /// <summary>
    /// 删除QuestionAnswer
    /// </summary>
    /// <param name="applicationId">应用程序id</param>
    /// <param name="type">QuestionAnswer类型</param>
    /// <param name="id">FAQ的Id</param>
    /// <returns>QuestionAnswer</returns>
    Task<QuestionAnswer> DeleteAsync(Guid applicationId, string type, Guid id);

    #endregion
}
