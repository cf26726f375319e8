global using BelveZa.Concrete.Library.Models;
global using BelveZa.Library.Models;
global using BelveZa.Library.Services;
global using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;
global using UnitService = BelveZa.Concrete.Documentation.Library.Services.UnitService;
