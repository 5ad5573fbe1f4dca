// Stand-in for the Android build of Xamarin.Essentials (it cannot load here): Permissions with the Android
// BasePlatformPermission. The phone's runtime permissions are a set that a request grants (the user accepts).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }

    public static class Permissions
    {
        /// <summary>The runtime permissions the user has granted.</summary>
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>True while every permission counts as granted (as after install on an older Android).</summary>
        public static bool AllGranted { get; set; } = true;

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class BasePlatformPermission : BasePermission
        {
            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions { get; }

            public override Task<PermissionStatus> CheckStatusAsync()
            {
                var granted = AllGranted || RuntimePermissions().All(GrantedPermissions.Contains);
                return Task.FromResult(granted ? PermissionStatus.Granted : PermissionStatus.Denied);
            }

            public override Task<PermissionStatus> RequestAsync()
            {
                GrantedPermissions.UnionWith(RuntimePermissions());
                return CheckStatusAsync();
            }

            private IEnumerable<string> RuntimePermissions()
                => (RequiredPermissions ?? new (string, bool)[0]).Where(p => p.isRuntime).Select(p => p.androidPermission);
        }
    }
}
