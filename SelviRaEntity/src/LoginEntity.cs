/*
 * Groups connection settings in one mutable object: database kind, server, user id, password and
 * machine name, each kept as a string.
 */
using System;

namespace SelviRa.Entity {
    public class LoginEntity {
        public String DBType {
            get;
            set;
        }
        public String Server {
            get;
            set;
        }

        public String Uid {
            get;
            set;
        }

        public String Password {
            get;
            set;
        }

        public String MachineName {
            get;
            set;
        }
    }
}
