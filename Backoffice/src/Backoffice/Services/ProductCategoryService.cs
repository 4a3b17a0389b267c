/*
 * Registered in the container as one shared instance, by its own type.
 */
namespace Backoffice.Services;

public class ProductCategoryService
{
}
