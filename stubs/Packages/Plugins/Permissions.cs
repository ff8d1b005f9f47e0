// Stands in for the Plugin.Permissions package (CrossPermissions): this machine has no permission prompt, so every
// permission the app asks for is granted, as a user who accepts each prompt would.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Camera, Storage }

    public enum PermissionStatus { Unknown, Denied, Granted }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();
    }

    public class PermissionsImplementation : IPermissions
    {
        readonly HashSet<Permission> granted = new HashSet<Permission>();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Denied);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            foreach (var p in permissions)
                granted.Add(p);
            return Task.FromResult(permissions.ToDictionary(p => p, p => PermissionStatus.Granted));
        }
    }
}
