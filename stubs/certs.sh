# Makes the stand-in certificates, the company's and the service's, in Mono's LocalMachine My store.
set -e
cd "$(mktemp -d)"
for n in efactura-client efactura-dgi; do
   certmgr -list -c -m My | grep "CN=$n$" >/dev/null && continue
   openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=$n -keyout k.pem -out c.pem 2>/dev/null
   openssl pkcs12 -export -in c.pem -inkey k.pem -out $n.pfx -passout pass: -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
   certmgr -add -c -m -p '' My $n.pfx >/dev/null
   certmgr -importKey -c -m -p '' My $n.pfx >/dev/null
done
