/*
 * Declares an InsertCompra type with no members.
 */
namespace calnenix.Models
{
    public class InsertCompra
    {
    }
}
