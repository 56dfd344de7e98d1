/*
 * Treats two user roles as equal when their role and user ids match; two nulls are equal to each
 * other, and a null never equals a non-null role.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System.Collections.Generic;

    public class UserRoleComparer : IEqualityComparer<UserRole>
    {
        public bool Equals(UserRole x, UserRole y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (y == null || x == null)
            {
                return false;
            }

            return x.RoleId == y.RoleId && x.UserId == y.UserId;
        }

        public int GetHashCode(UserRole ur)
        {
            if (ur == null)
            {
                return 0;
            }

            // With the XOR hash, role 3 with user 5 and role 5 with user 3 both give 6, but Equals
            // still tells them apart.
            return ur.RoleId ^ ur.UserId;
        }
    }
}
