namespace BelveZa.Steel.Library.Models.Settings
{
   
}
