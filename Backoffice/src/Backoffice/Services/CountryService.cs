/*
 * A fresh instance comes from the container for each ICountryService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class CountryService : ICountryService
{
}
