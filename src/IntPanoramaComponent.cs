/*
 * Tags a panorama object with the colour it shows.
 */
using Apache.Shared;

public class IntPanoramaComponent : ApacheComponent {
    public IntPanoramasController.Panoramas Panorama;
}
