// Stands in for the cloud's firmware catalogue: the firmware images it keeps, each under
// <data folder>/firmware/<product code>/<component type>/<version>.bin, and their versions.

using System.Security.Cryptography;
using System.Text;

namespace CloudServer
{
    public class FirmwareStore
    {
        public class Image
        {
            public Guid Uuid { get; init; }
            public string ProductCode { get; init; }
            public string ComponentType { get; init; }
            public ushort Version { get; init; }
            public string Path { get; init; }
            public DateTime ReleaseDate { get; init; }
        }

        private readonly string _folder;

        public FirmwareStore(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(_folder);
        }

        /// <summary>
        /// Keeps an image as the given version of a product's component.
        /// </summary>
        public Image Add(string productCode, string componentType, ushort version, byte[] image)
        {
            var folder = Path.Combine(_folder, productCode, componentType);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, version + ".bin"), image);
            return Images().First(i => i.ProductCode == productCode && i.ComponentType == componentType && i.Version == version);
        }

        /// <summary>
        /// Every image kept, read from the folder at each call; its uuid follows from product,
        /// component and version.
        /// </summary>
        public IEnumerable<Image> Images()
        {
            foreach (var file in Directory.EnumerateFiles(_folder, "*.bin", SearchOption.AllDirectories))
            {
                var component = Path.GetDirectoryName(file);
                var product = Path.GetDirectoryName(component);
                if (Path.GetFullPath(Path.GetDirectoryName(product)) != Path.GetFullPath(_folder)
                    || !ushort.TryParse(Path.GetFileNameWithoutExtension(file), out var version))
                {
                    continue;
                }

                var productCode = Path.GetFileName(product);
                var componentType = Path.GetFileName(component);
                yield return new Image
                {
                    Uuid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes($"{productCode}/{componentType}/{version}"))),
                    ProductCode = productCode,
                    ComponentType = componentType,
                    Version = version,
                    Path = file,
                    ReleaseDate = File.GetLastWriteTimeUtc(file)
                };
            }
        }

        /// <summary>
        /// The versions of the products asked for, by component, newest first; without all, only the
        /// newest of each component.
        /// </summary>
        public List<object> Versions(IEnumerable<string> productCodes, bool all)
        {
            var images = Images().ToList();
            var answer = new List<object>();
            foreach (var productCode in productCodes.Distinct())
            {
                var components = images.Where(i => i.ProductCode == productCode).GroupBy(i => i.ComponentType).ToList();
                if (components.Count == 0)
                {
                    continue;
                }

                answer.Add(new Dictionary<string, object>
                {
                    ["product_code"] = productCode,
                    ["component_type_list"] = components.Select(c =>
                    {
                        var versions = c.OrderByDescending(i => i.Version).ToList();
                        return new Dictionary<string, object>
                        {
                            ["component_type"] = c.Key,
                            ["versions_list"] = versions.Take(all ? versions.Count : 1).Select(i => new Dictionary<string, object>
                            {
                                ["uuid"] = i.Uuid.ToString(),
                                ["product_code"] = i.ProductCode,
                                ["component_type"] = i.ComponentType,
                                ["firmware_version"] = i.Version.ToString(),
                                ["is_latest_version"] = i == versions[0],
                                ["internal_release"] = false,
                                ["firmware_release_date"] = i.ReleaseDate.ToString("yyyy-MM-dd")
                            }).ToList()
                        };
                    }).ToList()
                });
            }

            return answer;
        }

        public Image Find(Guid uuid)
        {
            return Images().FirstOrDefault(i => i.Uuid == uuid);
        }
    }
}
