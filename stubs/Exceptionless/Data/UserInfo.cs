// Stand-in for the Exceptionless user info model (see ExceptionlessClient.cs).
namespace Exceptionless.Models.Data;

public class UserInfo
{
    public string? Identity { get; set; }
    public string? Name { get; set; }
}
