/*
 * An empty view model with only a public parameterless constructor, holding no state or behaviour.
 */
namespace CDSystem.Chart.ViewModel
{
    public class LayoutlibraryViewModel
    {
        public LayoutlibraryViewModel(){
        }

    }
}
