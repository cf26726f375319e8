global using BelveZa.Concrete.Library.Extensions;
global using BelveZa.Concrete.Library.Models;
global using BelveZa.Concrete.Library.Models.BoundaryConditions;
global using BelveZa.Library.Models;
global using BelveZa.Library.Services;
