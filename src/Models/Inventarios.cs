/*
 * An ID and three strings; Fecha_de_creación keeps its accented letter in the JSON key.
 */
namespace calnenix.Models
{
    public class Inventarios
    {

 public int ID_inventario { get; set; }
 public string DESCRIPCION { get; set; }
public string Fecha_de_creación { get; set; }
public string Estatus { get; set; }

}
}
