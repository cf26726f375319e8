namespace DaldaVo.DesktopUI.Models;

/// <summary>
/// The signed-in user as the licence service reports it.
/// </summary>
internal class User
{
    internal User(string userName, Guid userId, Guid? companyId, Guid? universityId)
    {
        UserName = userName;
        UserId = userId;
        CompanyId = companyId;
        UniversityId = universityId;
    }

    internal string UserName { get; }

    internal Guid UserId { get; }

    internal Guid? CompanyId { get; }

    internal Guid? UniversityId { get; }
}
